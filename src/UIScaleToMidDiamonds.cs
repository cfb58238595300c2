/*
 * On each fixed step, scales and fades a diamond panel by its horizontal distance from the middle
 * of the enclosing scroll view. The distance adds the scroll panel's x and the ShowcaseDiamonds
 * parent's x and subtracts mDistanceFromMid. Scale shrinks as the distance grows. Alpha stays full
 * up to mFullAlphaDistance, then falls linearly to zero over mDistanceToFade. Start records the
 * starting scale and y, and nothing happens if there is no UIScrollView parent.
 */
using UnityEngine;

/* Scales/Fades diamonds depending on distance to panel center
 */
public class UIScaleToMidDiamonds : MonoBehaviour
{
    public float mDistanceToFade = 75f;
    public float mFullAlphaDistance = 300f;
    public float mRightAndLeftDistance = 50f;
	
    public float mDistanceFromMid;
	
    private float mRatioToHeight;
    private float mStartHeight;
    private float mStartWidth;
    private float mStartY;
    private UIScrollView mDrag;
    
    void Start()
    {
        InitTheSkills();
    }

    private void InitTheSkills()
    {
        // If there is no scroll view parent, mDrag stays null and FixedUpdate does nothing.
        mDrag = NGUITools.FindInParents<UIScrollView>(this.gameObject);
        if (mDrag != null)
        {
            mStartHeight = GetComponent<Transform>().localScale.y;
            mStartWidth = GetComponent<Transform>().localScale.x;
            mStartY = GetComponent<Transform>().localPosition.y;
        }
    }


    void FixedUpdate()
    {
        if (mDrag != null)
        {
            float lDistToCenter = mDrag.panel.cachedTransform.localPosition.x - mDistanceFromMid + NGUITools.FindInParents<ShowcaseDiamonds>(this.gameObject).GetComponent<Transform>().localPosition.x;
            float centerDist = Mathf.Abs(lDistToCenter);
            
			float lScale = 1;
			
			// A zero distance keeps a scale of 1 and avoids dividing by zero. With the fixed 75, a
			// distance of 150 gives 0.5 + 0.5 = 1 and 300 gives 0.75, so the scale stays above 0.5
			// and is clamped to 1 within 150 units.
			if(centerDist != 0)
				lScale = 0.5f + 75f / centerDist;
            
			if (lScale > 1)
                lScale = 1;
            
			float newHeight = mStartHeight * lScale;
            float newWidth = mStartWidth * lScale;
            GetComponent<Transform>().localScale = new Vector3(newWidth, newHeight, 1);
            // The y position is scaled along with size, so an item that starts at y 40 sits at 30
            // when the scale is 0.75.
            GetComponent<Transform>().localPosition = new Vector3(GetComponent<Transform>().localPosition.x, mStartY * lScale, GetComponent<Transform>().localPosition.z);

            // Items on the left (negative offset) have mRightAndLeftDistance subtracted, so with
            // the default 50 they stay fully opaque 50 units further out than items on the right.
            if (lDistToCenter < 0)
                centerDist -= mRightAndLeftDistance;

            if (centerDist < mFullAlphaDistance)
            {
                GetComponent<UIPanel>().SetAlphaRecursive(1, true);
            }
            else
            {
                // With the defaults 300 and 75, a distance of 337.5 gives 1 - 37.5/75 = 0.5, and
                // any distance of 375 or more gives 0.
                float lAlpha = 1 - ((centerDist - mFullAlphaDistance) / mDistanceToFade);
                if (lAlpha < 0)
                    lAlpha = 0;

                GetComponent<UIPanel>().SetAlphaRecursive(lAlpha, true);
            }
        }
    }
}
