/*
 * Scales and fades an element by how far its parent Showcase, or ShopShowcase when there is none,
 * sits from mDistanceFromMid within the scroll view. Size follows the same curve as ScaleToMid
 * without the 0.9 factor, and opacity is written to a UIPanel on this object. Without a parent
 * scroll view nothing is initialised and FixedUpdate does nothing.
 */
using UnityEngine;

public class ScaleToMidInv : MonoBehaviour
{
    public float mDistanceFromMid;

    /// <summary>
    /// Opacity stays full up to mFullAlphaDistance and reaches zero mDistanceToFade units beyond
    /// it; mRightAndLeftDistance is the extra reach granted on the left side.
    /// </summary>
    public float mDistanceToFade = 75f;
    public float mFullAlphaDistance = 300f;
    public float mRightAndLeftDistance = 50f;
    float mRatioToHeight;
    private float mStartHeight;
    private float mStartWidth;
    private float mStartY;
    private UIScrollView mDrag;


    // Use this for initialization
    void Start()
    {
        InitTheSkills();
    }

    void InitTheSkills()
    {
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
            float offset = 0;

            if (NGUITools.FindInParents<Showcase>(this.gameObject) != null)
            {
                // A negative offset means the tile sits left of the mid point once the panel's
                // scroll offset is added.
                offset = (NGUITools.FindInParents<Showcase>(this.gameObject).GetComponent<Transform>().localPosition.x +
                    mDrag.panel.cachedTransform.localPosition.x) - mDistanceFromMid;
            }
            else
            {
                offset = (NGUITools.FindInParents<ShopShowcase>(this.gameObject).GetComponent<Transform>().localPosition.x +
                    mDrag.panel.cachedTransform.localPosition.x) - mDistanceFromMid;
            }
            
            float distance = Mathf.Abs(offset);

            float nextScale = 1f;
            if (distance != 0)
            {
                // The scale curve uses a fixed 75 rather than mDistanceToFade; for example, 600
                // units away gives 0.625.
                nextScale = 0.5f + (75f / distance);
            }

            if (nextScale > 1)
            {
                nextScale = 1;
            }

            float myNewHeight = mStartHeight * nextScale;
            float myNewWidth = mStartWidth * nextScale;

            GetComponent<Transform>().localScale = new Vector3(myNewWidth, myNewHeight, 1);
            GetComponent<Transform>().localPosition = new Vector3(GetComponent<Transform>().localPosition.x, mStartY * nextScale, GetComponent<Transform>().localPosition.z);

            // Left of mid the card counts mRightAndLeftDistance closer. Example: 337.5 units away
            // gives 1-(37.5/75)=0.5, and it is clamped at 0; the panel caps it at 1.
            if(offset < 0)
            {
                distance -= mRightAndLeftDistance;
            }
            {
                // On the right, 340 units away gives 1-(40/75), about 0.47.
                float nextAlpha = 1 - (distance - mFullAlphaDistance)/ mDistanceToFade;
                if (nextAlpha < 0)
                {
                    nextAlpha = 0;
                }

                // The UIPanel is added the first time it is missing, so later frames reuse it.
                if (GetComponent<UIPanel>() == null)
                {
                    gameObject.AddComponent<UIPanel>();
                }
                GetComponent<UIPanel>().alpha = nextAlpha;
            }
        }


    }


}
