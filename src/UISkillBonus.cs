using UnityEngine;

public class UISkillBonus : MonoBehaviour 
{
	//bonus strings for the description
	public string mSkillForBonus1;
	public string mSkillForBonus2;
	public string mSkillForBonus3;
	public string mSkillForBonus4;
	public string mSkillForBonus5;
	
	//chosen bonus, showed text for bonus
	public UILabel mDescription;
	public UILabel mTitle;
	
	//the skillshowcase
	public ShowcaseSkill mSkillShowcase;

	//gard the attached mGameManager
	private GameManager mGameManager;
 
	public int bonusAP = 5;
	
	//set a bonus for the button
	public void SetBonus(int pBonus)
	{
		Debug.Log("WTF!?");
		
		//find the game manager and set it
		if(mGameManager == null)
		{
			// Looked up once by object name and cached; Accept uses this reference, so SetBonus
			// must run before Accept.
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		
		string tBonusSkill = string.Empty;
		GUILoca.GuiContent tDescription = GUILoca.GuiContent.GeneralCancel;
		
		//getting and setting the description
		mDescription.text 	= GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.BonusAP);
		mTitle.text			= GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.BonusAPTitle);
	}	
	
	//what happens if the user clicks Okay
	public void Accept()
	{
		//grant the bonus diamonds to the player
		mGameManager.Player.Diamond += 10;
	}
}
