/*
 * Turns the mTarget object on each time ActivateTarget is called.
 */
using UnityEngine;

public class SkillPopupActivator : MonoBehaviour
{
	public GameObject mTarget;

	public void ActivateTarget()
	{
		mTarget.SetActive(true);
	}
}
