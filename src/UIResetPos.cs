/*
 * Moves the UIScrollView on this object back to its start position when ResetToStartPos is called.
 */
using UnityEngine;

public class UIResetPos : MonoBehaviour
{
    private float mStartPosition;

	void Start ()
	{
	}
	
	void FixedUpdate ()
	{
	}

    public void ResetToStartPos()
    {        
        GetComponent<UIScrollView>().ResetPosition();
    }
}
