/*
 * Refreshes the fight UI through mFightOrganizer only while its GameManager has an encounter set.
 */
using UnityEngine;

public class UpdateUI : MonoBehaviour 
{
	public GUIFightOrganizer mFightOrganizer;
	
	public void UpdateTheUI()
	{
		if(mFightOrganizer.mGameManager.encounter != null)
			mFightOrganizer.UIUpdate();
	}
}
