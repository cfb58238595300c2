/*
 * Shows or hides the assigned mTarget GameObject on request.
 */
using UnityEngine;

public class PopupActivator : MonoBehaviour
{
    public GameObject mTarget;

    public void ActivateTarget()
    {   
        mTarget.SetActive(true);
    }
  
	
    public void DeactivateTarget()
    {
        mTarget.SetActive(false);
    }
}
