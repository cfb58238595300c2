// Stand-in for the UI kit's panel; an alpha of 0 hides everything below it, and alpha stays within 0..1.
using System;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1;

	public float alpha { get { return mAlpha; } set { mAlpha = Math.Min(Math.Max(value, 0f), 1f); } }

	public Transform cachedTransform { get { return transform; } }

	public void SetAlphaRecursive(float val, bool rebuildList)
	{
		foreach (UIPanel p in GetComponentsInChildren<UIPanel>(true))
			p.alpha = val;
	}
}
