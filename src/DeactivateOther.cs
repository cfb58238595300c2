/*
 * Turns the object assigned to mTarget on or off when asked.
 */
using UnityEngine;

public class DeactivateOther : MonoBehaviour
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
