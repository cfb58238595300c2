// Stand-in for the UI kit's carousel centring: scrolls the parent scroll view so one child sits at the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	public void CenterOn(Transform target)
	{
		centeredObject = target != null ? target.gameObject : null;
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (view != null && target != null)
		{
			Vector3 p = view.transform.localPosition;
			view.transform.localPosition = new Vector3(-target.localPosition.x, p.y, p.z);
		}
	}

	// Keeps the centred child if it is still an active child, else takes the one nearest the centre.
	public void Recenter()
	{
		UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
		float centre = view != null ? -view.transform.localPosition.x : 0;
		Transform best = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t == null || !t.gameObject.activeSelf)
				continue;
			if (centeredObject != null && t.gameObject == centeredObject)
			{
				best = t;
				break;
			}
			if (best == null || Mathf.Abs(t.localPosition.x - centre) < Mathf.Abs(best.localPosition.x - centre))
				best = t;
		}
		CenterOn(best);
	}
}
