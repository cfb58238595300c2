/*
 * Drives the dungeon selection map: it highlights one of four map icons, fills in the name,
 * description and level requirement, shows per-profile progress for the chosen entry, and launches
 * that dungeon. OnEnable finds the GameManager by scene object name and replays
 * mGameManager.lastDungeon through ChooseDungeon. ChooseDungeon writes the choice back to
 * lastDungeon and sets mActDungeonPos. StartDungeon relies on mActDungeonPos, so ChooseDungeon
 * must run before it. All PlayerPrefs keys are prefixed with "Profile" plus GameManager.profile.
 */
using UnityEngine;

public class UIDungeonChoice : MonoBehaviour {

	/// <summary>
	/// Map icons; ChooseDungeon swaps exactly one of them to its active sprite and enlarges it.
	/// </summary>
	public UISprite mCave;
	public UISprite mWood;
	public UISprite mTower;
	public UISprite mCity;
	public UILabel mDungeonName;
	public UILabel mDungeonDesc;	
	public UILabel mDungeonLevel;
	public GUILoca mGUILoca;
	/// <summary>
	/// Index into mGameManager.dungeons for the current selection: 0 wood, 1 cave, 2 tower, and -1
	/// for the city entry, which has no dungeon.
	/// </summary>
	public int mActDungeonPos;
	public GameManager mGameManager;
	public UIMapChoiceGoButton mMapChoiceGoButton;
	public NotEnoughLevelPopup popup;
	public UILabel mDungeonLevelFix;
	public UILabel mTopLevelLabel;
	public UILabel mTopLevelValue;
	public UILabel mComplete;
		
	/// <summary>
	/// Standard and active sprite names for each icon; the tower icon uses the "map_cata" pair.
	/// </summary>
	public string mCaveStandardSprite = "map_cave";
	public string mCaveActiveSprite = "map_cave_active";
	public string mWoodStandardSprite = "map_wood";
	public string mWoodActiveSprite = "map_wood_active";
	public string mTowerStandardSprite = "map_cata";
	public string mTowerActiveSprite = "map_cata_active";
	public string mCityStandardSprite = "map_city";
	public string mCityActiveSprite = "map_city_active";
	

	public void OnEnable() {
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		Debug.Log("enableing dungeon choice: " + mGameManager.lastDungeon);
		ChooseDungeon(mGameManager.lastDungeon);
	}
  
	public void ChooseDungeon(GuiList.Dungeon pDungeon) {
		// Reset all to inactive
		mWood.spriteName = mWoodStandardSprite;
		mCave.spriteName = mCaveStandardSprite;
		mTower.spriteName = mTowerStandardSprite;
		mCity.spriteName = mCityStandardSprite;
		
		// Every icon is first reset to its standard sprite at 139 by 139, so only the newly chosen
		// one ends up active at 174 by 174.
		int standardDim = 139;
		int scaledDim = 174;
			
		mWood.SetDimensions(standardDim, standardDim);
		mCave.SetDimensions(standardDim, standardDim);
		mTower.SetDimensions(standardDim, standardDim);
		mCity.SetDimensions(standardDim, standardDim);
		
		// These widgets are re-activated here because choosing the city deactivates them; without
		// this they would stay hidden after switching from the city to a dungeon.
		mDungeonLevel.gameObject.SetActive(true);
		mMapChoiceGoButton.gameObject.SetActive(true);
		mDungeonLevelFix.gameObject.SetActive(true);
		mTopLevelLabel.gameObject.SetActive(true);
		mTopLevelValue.gameObject.SetActive(true);
		mMapChoiceGoButton.gameObject.SetActive(true);
		mComplete.gameObject.SetActive(true);
		
		// Missing per-profile keys are seeded with 0, so for profile 2 "Profile2TopWoodLevel"
		// exists as 0 before the switch reads it.
		if(!PlayerPrefs.HasKey("Profile"+(GameManager.profile).ToString()+"TopWoodLevel")){
			PlayerPrefs.SetInt("Profile"+(GameManager.profile).ToString()+"TopWoodLevel",0);
		}
		if(!PlayerPrefs.HasKey("Profile"+(GameManager.profile).ToString()+"TopCaveLevel")){
			PlayerPrefs.SetInt("Profile"+(GameManager.profile).ToString()+"TopCaveLevel",0);
		}
		if(!PlayerPrefs.HasKey("Profile"+(GameManager.profile).ToString()+"TopCatacombsLevel")){
			PlayerPrefs.SetInt("Profile"+(GameManager.profile).ToString()+"TopCatacombsLevel",0);
		}
		
		if(!PlayerPrefs.HasKey("Profile"+(GameManager.profile).ToString()+"WoodBossFinished")){
			PlayerPrefs.SetInt("Profile"+(GameManager.profile).ToString()+"WoodBossFinished",0);
		}
		if(!PlayerPrefs.HasKey("Profile"+(GameManager.profile).ToString()+"CaveBossFinished")){
			PlayerPrefs.SetInt("Profile"+(GameManager.profile).ToString()+"CaveBossFinished",0);
		}
		if(!PlayerPrefs.HasKey("Profile"+(GameManager.profile).ToString()+"CatacombsBossFinished")){
			PlayerPrefs.SetInt("Profile"+(GameManager.profile).ToString()+"CatacombsBossFinished",0);
		}
		
		// MenuLoca is added on demand because an IlluminatedLabel description is passed through
		// MenuLoca.Loca before SetText.
		if(GetComponent<MenuLoca>()==null){
			gameObject.AddComponent<MenuLoca>();
		}
		
		switch (pDungeon) {
		case GuiList.Dungeon.wood:
			mWood.spriteName = mWoodActiveSprite;
			mWood.SetDimensions(scaledDim, scaledDim);
			mDungeonName.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapNameWood);
			// If the description label carries an IlluminatedLabel, the localized text goes
			// through MenuLoca and SetText; otherwise it is written directly to the label.
			if(mDungeonDesc.GetComponent<IlluminatedLabel>()!=null){
				mDungeonDesc.GetComponent<IlluminatedLabel>().SetText(
					GetComponent<MenuLoca>().Loca(mGUILoca.LocaGui(GUILoca.GuiContent.MapDescWood)));
			} else {
				mDungeonDesc.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapDescWood);
			}
			// The leading spaces pad the number, and the requirement is read from dungeons entry
			// 0, the same index stored in mActDungeonPos.
			mDungeonLevel.text = "   "+mGameManager.dungeons[0].levelRequirement;
			mActDungeonPos = 0;
			mTopLevelValue.text = PlayerPrefs.GetInt("Profile"+(GameManager.profile).ToString()+"TopWoodLevel").ToString();
			//bossfinished
			if(PlayerPrefs.GetInt("Profile"+(GameManager.profile).ToString()+"WoodBossFinished")==1){
				mTopLevelLabel.enabled = false;
				mTopLevelValue.enabled = false;
				mComplete.enabled = true;
			} else {
				mTopLevelLabel.enabled = true;
				mTopLevelValue.enabled = true;
				mComplete.enabled = false;
			}
		 break;
		case GuiList.Dungeon.cave:
			mCave.spriteName = mCaveActiveSprite;
			mCave.SetDimensions(scaledDim, scaledDim);
			mDungeonName.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapNameCave);
			if(mDungeonDesc.GetComponent<IlluminatedLabel>()!=null){
				mDungeonDesc.GetComponent<IlluminatedLabel>().SetText(
					GetComponent<MenuLoca>().Loca(mGUILoca.LocaGui(GUILoca.GuiContent.MapDescCave)));
			} else {
				mDungeonDesc.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapDescCave);
			}
			mDungeonLevel.text = "   "+mGameManager.dungeons[1].levelRequirement;
			mActDungeonPos = 1;
			mTopLevelValue.text = PlayerPrefs.GetInt("Profile"+(GameManager.profile).ToString()+"TopCaveLevel").ToString();
			//bossfinished
			if(PlayerPrefs.GetInt("Profile"+(GameManager.profile).ToString()+"CaveBossFinished")==1){
				mTopLevelLabel.enabled = false;
				mTopLevelValue.enabled = false;
				mComplete.enabled = true;
			} else {
				mTopLevelLabel.enabled = true;
				mTopLevelValue.enabled = true;
				mComplete.enabled = false;
			}
		 break;
		case GuiList.Dungeon.tower:
			mTower.spriteName = mTowerActiveSprite;
			mTower.SetDimensions(scaledDim, scaledDim);
			mDungeonName.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapNameCata);
			if(mDungeonDesc.GetComponent<IlluminatedLabel>()!=null){
				mDungeonDesc.GetComponent<IlluminatedLabel>().SetText(
					GetComponent<MenuLoca>().Loca(mGUILoca.LocaGui(GUILoca.GuiContent.MapDescCata)));
			} else {
				mDungeonDesc.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapDescCata);
			}
			mDungeonLevel.text = "   "+mGameManager.dungeons[2].levelRequirement;
			mActDungeonPos = 2;
			mTopLevelValue.text = PlayerPrefs.GetInt("Profile"+(GameManager.profile).ToString()+"TopCatacombsLevel").ToString();
			//bossfinished
			if(PlayerPrefs.GetInt("Profile"+(GameManager.profile).ToString()+"CatacombsBossFinished")==1){
				mTopLevelLabel.enabled = false;
				mTopLevelValue.enabled = false;
				mComplete.enabled = true;
			} else {
				mTopLevelLabel.enabled = true;
				mTopLevelValue.enabled = true;
				mComplete.enabled = false;
			}
		 break;
		// The none value is the city. It has no dungeon index, so the level, go button, top-level
		// and complete widgets are deactivated.
		case GuiList.Dungeon.none:
			mCity.spriteName = mCityActiveSprite;
			mCity.SetDimensions(scaledDim, scaledDim);
			mDungeonName.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapNameCity);
			if(mDungeonDesc.GetComponent<IlluminatedLabel>()!=null){
				mDungeonDesc.GetComponent<IlluminatedLabel>().SetText(
					GetComponent<MenuLoca>().Loca(mGUILoca.LocaGui(GUILoca.GuiContent.MapDescCity)));
			} else {
				mDungeonDesc.text = mGUILoca.LocaGui(GUILoca.GuiContent.MapDescCity);
			}
			mActDungeonPos = -1;
			
			mDungeonLevel.gameObject.SetActive(false);
			mMapChoiceGoButton.gameObject.SetActive(false);
			mDungeonLevelFix.gameObject.SetActive(false);
			mTopLevelLabel.gameObject.SetActive(false);
			mTopLevelValue.gameObject.SetActive(false);
			mComplete.gameObject.SetActive(false);

			break;
		 // Any other value leaves every icon in its standard state and the texts unchanged, but it
		 // is still stored as lastDungeon.
		 default:
		 break;
		}
		// Stored so that OnEnable reselects it next time. The go button is refreshed only after
		// mActDungeonPos has been set.
		mGameManager.lastDungeon = pDungeon;
		mMapChoiceGoButton.ReDisplay();
	}

	/// <summary>
	/// Returns false only when the player's level is below the dungeon's requirement; the popup is
	/// then shown and no gold is charged. The city (-1) calls ShowMainMenu(false) and counts as
	/// success.
	/// </summary>
	public bool StartDungeon() {
		bool success = true;
		if (mActDungeonPos == -1) {
			mGameManager.ShowMainMenu(false);
		} else {
			if (mGameManager.dungeons[mActDungeonPos].levelRequirement <= mGameManager.Player.level) {
				int price = 0;
				if(mActDungeonPos < 0) {
					price = 0;
				} else {
					price = mGameManager.dungeons[mActDungeonPos].mTravelPrice;
				}
				// The travel price is deducted and the result is clamped at 0. For example, Gold
				// 30 with price 50 gives -20, which is set to 0, so a player short on gold still
				// travels.
				mGameManager.Player.Gold -= price;
				if(mGameManager.Player.Gold<0) {
					mGameManager.Player.Gold = 0;
				}
				mGameManager.StartDungeon(mActDungeonPos,true);
				// After the dungeon starts, the profile's NewShopItems flag is set to 1.
				PlayerPrefs.SetInt("Profile"+GameManager.profile+"NewShopItems",1);
			} else {
	
				popup.ShowWindow(0);
	
				success = false;
			}	
		}
		return success;
	}
}
