/*
 * Shrinks this element as its parent Showcase moves away from mDistanceFromMid, measured in the
 * scroll view's frame by adding the panel's own offset. The same factor scales both its size and
 * its starting y offset.
 */
using UnityEngine;

public class ScaleToMid : MonoBehaviour {
	public float mDistanceFromMid;
	float mRatioToHeight;

	private float mStartHeight;
	private float mStartWidth;
	private float mStartY;

	private UIScrollView mDrag;


	// Use this for initialization
	void Start () {
		InitTheSkills();
	}

	void InitTheSkills()
	{
		mDrag = NGUITools.FindInParents<UIScrollView>(this.gameObject);
		mStartHeight = GetComponent<Transform>().localScale.y;
		mStartWidth = GetComponent<Transform>().localScale.x;
		mStartY = GetComponent<Transform>().localPosition.y;
	}

	void FixedUpdate () {

		float x = Mathf.Abs(-mDistanceFromMid + (NGUITools.FindInParents<Showcase>(this.gameObject).GetComponent<Transform>().localPosition.x + mDrag.panel.cachedTransform.localPosition.x));

		float nextScale = 1f;
		if (x != 0)
		{
			// Example: 150 units away gives 0.5+75/150=1.0, 300 gives 0.75, and far away it
			// approaches 0.5. Size then takes a further 0.9, so it peaks at 90% of the start size.
			nextScale = 0.5f + (75f / x);
		}

		if (nextScale > 1)
		{
			nextScale = 1;
		}

		float myNewHeight = mStartHeight * nextScale * 0.9f;
		float myNewWidth = mStartWidth * nextScale *0.9f;

		GetComponent<Transform> ().localScale = new Vector3 (myNewWidth, myNewHeight, 1);

		GetComponent<Transform>().localPosition = new Vector3(GetComponent<Transform>().localPosition.x, mStartY * nextScale, GetComponent<Transform>().localPosition.z);
	}
}
