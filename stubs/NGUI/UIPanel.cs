// Stand-in for the UI kit's panel; an alpha of 0 hides everything below it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;

	public Transform cachedTransform { get { return transform; } }

	public void SetAlphaRecursive(float val, bool rebuildList)
	{
		foreach (UIPanel p in GetComponentsInChildren<UIPanel>(true))
			p.alpha = val;
	}
}
