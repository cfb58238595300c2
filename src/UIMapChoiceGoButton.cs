/*
 * On click, starts the chosen dungeon and plays the adventure sound on success or the no-gold
 * sound on failure. A label shows the travel price of the selected dungeon with the localized
 * currency word. The label is refreshed on enable and through ReDisplay.
 */
using UnityEngine;

public class UIMapChoiceGoButton : MonoBehaviour 
{
	public UIDungeonChoice mDungeonChoice;
	public UILabel mCostLabel; 
	GameManager mGameManager;
	GUILoca loca;
	
	private void OnClick()
	{
		GuiSoundManager lGuiSoundManager = GameObject.Find("GuiSoundManager").GetComponent<GuiSoundManager>();
		
		if(mDungeonChoice.StartDungeon())
			lGuiSoundManager.PlaySound(GuiList.GUISound.adventure);
		else
			lGuiSoundManager.PlaySound(GuiList.GUISound.nogold);
	}

	private void OnEnable()
	{
		if(loca == null)
			loca = gameObject.AddComponent<GUILoca>();
		
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		// A negative position means no dungeon is chosen, so a cost of 0 is shown. Otherwise the
		// position indexes GameManager.dungeons, so a price of 120 shows as "(120 " plus the
		// currency word and ")".
		if(mDungeonChoice.mActDungeonPos < 0)
		{
			mCostLabel.text = "(0 " + loca.LocaGui(GUILoca.GuiContent.GoldCurrency) + ")";
		}
		else
		{
			//The Price has to be displayed
			mCostLabel.text = "("+mGameManager.dungeons[mDungeonChoice.mActDungeonPos].mTravelPrice+" "+ loca.LocaGui(GUILoca.GuiContent.GoldCurrency) + ")";
		}
	}
	
	/// <summary>
	/// Reruns OnEnable so the label follows a new choice without the object being disabled and
	/// enabled.
	/// </summary>
	public void ReDisplay()
	{
		OnEnable();
	}
}
