/*
 * Shows the player's current looted gold, defeated bosses and completed levels beside their best
 * values, each behind a localized prefix. OnEnable first raises each best value to the current one
 * where the current is higher, writing it back into the player, then fills both label sets;
 * ReDisplay reruns it.
 */
using UnityEngine;

public class UIDisplayStats : MonoBehaviour {
	
	public IlluminatedLabel mHeadline;
	public UILabel mLevels;
	public UILabel mBosses;
	public UILabel mGold;

	public IlluminatedLabel mBestHeadline;
	public UILabel mBestLevels;
	public UILabel mBestBosses;
	public UILabel mBestGold;
	
	public GameManager mGameManager;

	private GUILoca loca;

	public void OnEnable() {
		
		// GUILoca is added once and cached, so repeated OnEnable or ReDisplay calls don't stack
		// extra components.
		if (loca == null) {
			loca = gameObject.AddComponent<GUILoca>();
		}
		
		if (mGameManager == null) {
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		

		
		// set best
		if (mGameManager.Player.mLootedGold > mGameManager.Player.mBestLootedGold) {
			// Best values only rise: a best of 50 with a current 80 stores 80, while a current 30
			// leaves 50.
			mGameManager.Player.mBestLootedGold = mGameManager.Player.mLootedGold;
		}
		
		if (mGameManager.Player.mDefeatedBosses > mGameManager.Player.mBestDefeatedBosses) {
			mGameManager.Player.mBestDefeatedBosses = mGameManager.Player.mDefeatedBosses;
		}
		
		if (mGameManager.Player.mCompletedLevels > mGameManager.Player.mBestCompletedLevels) {
			mGameManager.Player.mBestCompletedLevels = mGameManager.Player.mCompletedLevels;
		}
		
		// display current
		mHeadline.SetText(loca.LocaGui(GUILoca.GuiContent.StatsHeadline));
		// The same gold, bosses and levels prefixes serve both the current and the best rows; only
		// the headlines differ.
		mGold.text = loca.LocaGui(GUILoca.GuiContent.StatsGold) + mGameManager.Player.mLootedGold.ToString();
		mBosses.text = loca.LocaGui(GUILoca.GuiContent.StatsBosses) + mGameManager.Player.mDefeatedBosses.ToString();
		mLevels.text = loca.LocaGui(GUILoca.GuiContent.StatsLevels) + mGameManager.Player.mCompletedLevels.ToString();
		
		// display best
		mBestHeadline.SetText(loca.LocaGui(GUILoca.GuiContent.StatsBestHeadLine));
		mBestGold.text = loca.LocaGui(GUILoca.GuiContent.StatsGold) + mGameManager.Player.mBestLootedGold.ToString();
		mBestBosses.text = loca.LocaGui(GUILoca.GuiContent.StatsBosses) + mGameManager.Player.mBestDefeatedBosses.ToString();
		mBestLevels.text = loca.LocaGui(GUILoca.GuiContent.StatsLevels) + mGameManager.Player.mBestCompletedLevels.ToString();
		
	}

	public void ReDisplay() {
		OnEnable();
	}
}
