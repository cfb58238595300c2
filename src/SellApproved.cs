/*
 * Passes its inspector-set approval flag to the sell dialog when clicked.
 */
using UnityEngine;

public class SellApproved : MonoBehaviour 
{
	public SellIfEquipped mWindowSIE;
	public bool mApproved;
	
	public void OnClick()
	{
		mWindowSIE.SellApproved(mApproved);
	}
}
