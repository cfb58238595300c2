/*
 * Maps a UI button to one game action, picked by the buttonEvent enum set on the component. A
 * click message reaches ClickMe through OnClick, and ClickMe switches on buttonEvent. Most cases
 * call the GameManager found on affectedObject. Some also read the item or skill centred in the
 * mSource scroll view, the shop or inventory organizers, the loot manager or popup activators.
 * State is shared through per-profile PlayerPrefs keys and the static GameManager.profile, so the
 * profile has to be chosen before any case that builds those keys runs. Several cases save through
 * SaveManager or reload the scene, and those steps come last in their case.
 */
using UnityEngine;
using System.Collections;

public class ButtonEventCall : MonoBehaviour {
	
	/// <summary>
	/// Each value selects one case in ClickMe; noFunction does nothing when clicked.
	/// </summary>
	public enum ButtonEvent{
		noFunction,
		DoInventoryGUI,
		DoSkillsGUI,
		DoDungeonGUI,
		DoSmithyGUI,
		DoAlchemistGUI,
		StartDungeon,
		GoAssignSkills,
		StartCombat,
		EndEncounterPick,
		EndEncounterDismiss,
		DoMainMenu,
		GoPrevMenu,
		GoEquipItem,
		GoUnEquipItem,
		PickRace,
		CloseSelf,
		EndEncounter,
		ShopBuyItem,
		ShopSellItem,
		DoPostFightGUI,
		PickLanguage,
		InvSellItem,
		InvThrowItem,
		ShopBuySkill,
		ShopBuyDiamond,
		UsePotion,
		ShowMainMenu,
		DiamondShopsGoBack,
		MoreInvSlots,
		ResumeCurrentEncounter,
		PickSpecialEncounter,
		ShopBuyEnsurance,
		PickProfile,
		ResetProfile,
		OpenFacebook,
		PlayClickSound,
		OpenAchievements,
		GoPrevBeforeSettings,
		ShowCredits,
		OpenSettings,
		OpenProfileSelection,
		QuitGame,
		OpenSelrania,
		OpenGartaRix,
		Retreat,
		MoreGames
	}

	/// <summary>
	/// Chosen per button; ClickMe logs it and switches on it.
	/// </summary>
	public ButtonEvent buttonEvent;
	/// <summary>
	/// When true, Start leaves the child label text as it is and does not pass it through
	/// GUILoca.Loca.
	/// </summary>
	public bool noLoca;
		
	//is used by several of the buttons
	public int affectedValue=-1;

	//affectedObject has to be created by the button or otherwise know which heriarchy it should access
	public GameObject affectedObject;
	/// <summary>
	/// The UI object whose components the item, loot and shop cases read, such as
	/// UICenterOnChild.centeredObject, LootManager, the organizers and the popup activators. It
	/// must carry the components its event uses.
	/// </summary>
	public GameObject mSource;
	/// <summary>
	/// Plays every click, buy, sell and failure sound in ClickMe; OnEnable looks it up by name each
	/// time the component is enabled.
	/// </summary>
	public GuiSoundManager mSoundManager;

	/// <summary>
	/// Holds the shop entry that was centred at purchase time, so its local x position can be read
	/// before RemoveItem changes the list.
	/// </summary>
	GameObject centeredEntry;

	/// <summary>
	/// Localises the button label once, then fills in the references that were not assigned in the
	/// Inspector.
	/// </summary>
	void Start () {
		// Adds GUILoca here, so the GetComponent<GUILoca>() two lines down always finds a
		// component to translate the label with.
		gameObject.AddComponent<GUILoca>();	
		
		// Only the first UILabel found among the children is translated; its current text is used
		// as the key passed to Loca.
		if(GetComponentInChildren<UILabel>() && !noLoca){
			UILabel tmpLabel = GetComponentInChildren<UILabel>();
			tmpLabel.text = GetComponent<GUILoca>().Loca(tmpLabel.text);
		}

		// Falls back to the scene object named GameManager. ClickMe repeats this check in case the
		// reference was cleared after Start.
		if(affectedObject == null){
			affectedObject = GameObject.Find("GameManager");
		}
        if (mSoundManager == null)
        {
			mSoundManager = GameObject.Find("GuiSoundManager").GetComponent<GuiSoundManager>();
        }
	}


	/// <summary>
	/// Runs on every enable, so it replaces any sound manager assigned in the Inspector with the
	/// object named GuiSoundManager.
	/// </summary>
	void OnEnable(){	mSoundManager = GameObject.Find("GuiSoundManager").GetComponent<GuiSoundManager>();	}
		
	/// <summary>
	/// Called from OnClick. Runs the single action selected by buttonEvent; each case plays its own
	/// sound and talks to GameManager, and some cases also save or reload.
	/// </summary>
	public void ClickMe(){
		if(affectedObject == null){
			affectedObject = GameObject.Find("GameManager");
		}

		GameManager mGameManager=null;
		GoldStats mGameManagerGoldStats = null;
		
		Gear mGear=null;
		Item mItem=null;
		
		Debug.Log("Event "+buttonEvent.ToString());
		switch(buttonEvent){
			case ButtonEvent.noFunction:
				break;
				
			case ButtonEvent.DoDungeonGUI:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowDungeonMenu();
				break;
				
			case ButtonEvent.DoInventoryGUI:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowInventoryGUI();
				break;
				
			case ButtonEvent.DoPostFightGUI:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowCombatAftermath();
				break;
				
			case ButtonEvent.DoSmithyGUI:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowShopGUI();
				break;

            // affectedValue is passed straight into StartDungeon. Both PlayerPrefs writes happen
            // after the dungeon has started and are keyed by the current profile.
            case ButtonEvent.StartDungeon:
				Debug.Log("START DUNGEON");
                mSoundManager.PlaySound(GuiList.GUISound.adventure);
				affectedObject.GetComponent<GameManager>().StartDungeon(affectedValue,true);
				
				PlayerPrefs.SetInt("Profile"+GameManager.profile+"LastDungeonLevel",-1);
				PlayerPrefs.SetInt("Profile"+GameManager.profile+"NewShopItems",1);

				break;
				
			case ButtonEvent.StartCombat:
                mSoundManager.PlaySound(GuiList.GUISound.fight);
				// CompleteTheSet runs on the encounter's Combat component before StartCombat is
				// tried. When StartCombat returns false, only a log line follows and the menu
				// stays as it is.
				affectedObject.GetComponent<GameManager>().encounter.GetComponent<Combat>().CompleteTheSet();
				if(!affectedObject.GetComponent<GameManager>().StartCombat(mSource)){
					Debug.Log("Not enough AP");
				}
				break;
				
			case ButtonEvent.GoAssignSkills:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowPreFightMenu();
				break;
				
			case ButtonEvent.GoEquipItem:
				// The item comes from the InvShowcase on whichever child UICenterOnChild currently
				// centres; the sword sound is used only for weapon gear.
				Item gtmp = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item;
				GameObject itemgo = mSource.GetComponent<UICenterOnChild>().centeredObject;
				
				if(gtmp.GetComponent<Gear>().mItemType == GuiList.ItemType.weapon){
					mSoundManager.PlaySound(GuiList.GUISound.equipSword);
				} else{
					mSoundManager.PlaySound(GuiList.GUISound.equip);
				}
				
				affectedObject.GetComponent<GameManager>().Player.EquipGear(gtmp.GetComponent<Gear>());					
				
				Debug.Log(gtmp.getName());
				// Re-lays out the inventory with the equipped item as its reference, while the
				// unequip case below passes the centred entry's transform instead.
				mSource.GetComponent<InvOrganizer>().Organize(gtmp);
				break;
				
			case ButtonEvent.GoUnEquipItem:
				Item utmp = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item;
				GameObject itemgou = mSource.GetComponent<UICenterOnChild>().centeredObject;
				if(utmp.GetComponent<Gear>().mItemType == GuiList.ItemType.weapon){
					mSoundManager.PlaySound(GuiList.GUISound.equipSword);
				} else{
 					mSoundManager.PlaySound(GuiList.GUISound.equip);
				}
				affectedObject.GetComponent<GameManager>().Player.UnEquipGear(mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item.GetComponent<Gear>());
				mSource.GetComponent<InvOrganizer>().Organize(itemgou.transform);
				break;
				
			// An item type of none marks pure currency loot, which is credited and destroyed. Any
			// other item goes into the inventory only if there is space; otherwise the popup is
			// shown and the encounter stays open.
			case ButtonEvent.EndEncounterPick:
				if(mSource.GetComponent<LootManager>().mShowcase.Item.getItemType() == GuiList.ItemType.none){
                    mSoundManager.PlaySound(GuiList.GUISound.sell);

				// mDiamond chooses the currency: diamond loot adds getDiamondValue, all other
				// currency loot adds getGoldValue.
				if(mSource.GetComponent<LootManager>().mShowcase.Item.mDiamond) {
						affectedObject.GetComponent<GameManager>().Player.IncreaseDiamonds(mSource.GetComponent<LootManager>().mShowcase.Item.getDiamondValue());
					} else {
						affectedObject.GetComponent<GameManager>().Player.IncreaseGold(mSource.GetComponent<LootManager>().mShowcase.Item.getGoldValue(),true);
					}
					
					MonoBehaviour.Destroy(mSource.GetComponent<LootManager>().mShowcase.Item.gameObject);
					// EndEncounter gets true only when the post-fight screen is in the AfterBattle
					// state, and false for every other state.
					if(affectedObject.GetComponent<GameManager>().getPostFightGUI().GetComponent<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle){
						affectedObject.GetComponent<GameManager>().EndEncounter(true);
					} else {
						affectedObject.GetComponent<GameManager>().EndEncounter(false);
					}
					
					// Runs after EndEncounter, so a fountain, merchant or treasure can follow the
					// loot screen.
					CheckForSpecialEncounter();
					
					// Items, equipment and gold are written out here only while
					// GameManager.tutorial is not null.
					if(affectedObject.GetComponent<GameManager>().tutorial != null){
						affectedObject.GetComponent<SaveManager>().SavePlayerItems();
						affectedObject.GetComponent<SaveManager>().SaveEquipment();
						PlayerPrefs.SetInt("Profile"+GameManager.profile+"PlayerGold",affectedObject.GetComponent<GameManager>().Player.Gold);
					}
				} else {
					if(affectedObject.GetComponent<GameManager>().player.HasInvSpace() == true){
						if(mSource.GetComponent<LootManager>().mShowcase.Item.getItemType() == GuiList.ItemType.weapon){
                            mSoundManager.PlaySound(GuiList.GUISound.equipSword);
						} else{
                            mSoundManager.PlaySound(GuiList.GUISound.equip);
						}
						// The loot item is passed as the argument, and the encounter then ends the
						// same way as the currency branch.
						affectedObject.GetComponent<GameManager>().Player.PutInInventory(mSource.GetComponent<LootManager>().mShowcase.Item.GetComponent<Item>(),true);
						
						if(affectedObject.GetComponent<GameManager>().tutorial != null){
							mSource.GetComponent<LootManager>().mShowcase.Item.pending = false;
						}
						
						if(affectedObject.GetComponent<GameManager>().getPostFightGUI().GetComponent<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle){
							affectedObject.GetComponent<GameManager>().EndEncounter(true);
						} else {
							affectedObject.GetComponent<GameManager>().EndEncounter(false);
						}
						
						CheckForSpecialEncounter();
						
						if(affectedObject.GetComponent<GameManager>().tutorial != null){
							affectedObject.GetComponent<SaveManager>().SavePlayerItems();
							affectedObject.GetComponent<SaveManager>().SaveEquipment();
							PlayerPrefs.SetInt("Profile"+GameManager.profile+"PlayerGold",affectedObject.GetComponent<GameManager>().Player.Gold);
						}
					} else{
						mSource.GetComponent<PopupActivator>().ActivateTarget();
					}
				}
				break;
				
			// Throws away the shown loot item, then ends the encounter and rolls for a special
			// encounter exactly as a pick would, but with nothing added to the player.
			case ButtonEvent.EndEncounterDismiss:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				MonoBehaviour.Destroy(mSource.GetComponent<LootManager>().mShowcase.Item.gameObject);
				
				if(affectedObject.GetComponent<GameManager>().getPostFightGUI().GetComponent<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle){
					affectedObject.GetComponent<GameManager>().EndEncounter(true);
				} else {
					affectedObject.GetComponent<GameManager>().EndEncounter(false);
				}
				
				CheckForSpecialEncounter();

				break;
				
			case ButtonEvent.EndEncounter:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().EndEncounter(true);

				break;

		case ButtonEvent.ShowMainMenu:
            mSoundManager.PlaySound(GuiList.GUISound.click);
			
			// check if the 100 down bossdialog has to be displayed.
			if(PlayerPrefs.HasKey("Profile"+GameManager.profile+"Catacombs100BossDownDialog") && PlayerPrefs.GetInt("Profile"+GameManager.profile+"Catacombs100BossDownDialog") == 1){
				GameManager.Instance().ShowCredits(true);
				PlayerPrefs.SetInt("Profile"+GameManager.profile+"Catacombs100BossDownDialog",2);
			} else{
				// Any running dungeon object is destroyed before the main menu is shown.
				if(affectedObject.GetComponent<GameManager>().dungeon != null){
					MonoBehaviour.Destroy(affectedObject.GetComponent<GameManager>().dungeon.gameObject);
				}
				
				affectedObject.GetComponent<GameManager>().ShowMainMenu(false);				
			}
			
			break;
				
			case ButtonEvent.DoMainMenu:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				
				// With a tutorial present, ending the dungeon waits 1.5 seconds in
				// DelayedMainMenu; otherwise EndOfDungeon(true,true) runs at once.
				if(affectedObject.GetComponent<GameManager>().tutorial != null){
					StartCoroutine(DelayedMainMenu(1.5f));
				} else {
					affectedObject.GetComponent<GameManager>().dungeon.EndOfDungeon(true,true);
				}
				break;

			case ButtonEvent.DoSkillsGUI:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowSkillMenu();
				break;

			case ButtonEvent.GoPrevMenu:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().GoPreviousMenu();
                // Saving depends on a SaveManager being present on affectedObject. Skills, items
                // and equipment are saved in that order after the menu change; the two
                // back-navigation cases below follow the same pattern.
                if(affectedObject.GetComponent<SaveManager>())
                {
                    SaveManager mSaver = affectedObject.GetComponent<SaveManager>();
					mSaver.SavePlayerSkills();
					mSaver.SavePlayerItems();
					mSaver.SaveEquipment();
                }
				break;
			
			case ButtonEvent.GoPrevBeforeSettings:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().GoPreviousMenuBeforeSettings();
				if(affectedObject.GetComponent<SaveManager>())
				{
					SaveManager mSaver = affectedObject.GetComponent<SaveManager>();
					mSaver.SavePlayerSkills();
					mSaver.SavePlayerItems();
					mSaver.SaveEquipment();
				}
				break;

		case ButtonEvent.DiamondShopsGoBack:
			mSoundManager.PlaySound(GuiList.GUISound.click);
			affectedObject.GetComponent<GameManager>().GoBackBeforeDiamondShop();
			if(affectedObject.GetComponent<SaveManager>())
			{
				SaveManager mSaver = affectedObject.GetComponent<SaveManager>();
				mSaver.SavePlayerSkills();
				mSaver.SavePlayerItems();
				mSaver.SaveEquipment();
			}
			break;

			
		case ButtonEvent.PickRace:
				Debug.Log("New Race Picked");
                mSoundManager.PlaySound(GuiList.GUISound.click);
				Player newPlayer;
				
				// affectedValue 1, 2 or 3 picks the Resources prefab to load, and any other value
				// falls back to the same prefab as 1. The prefab name is also stored as the
				// profile's race.
				switch(affectedValue){
					case(1): 
						newPlayer =  (Player) Instantiate(Resources.Load("Mensch",typeof(Player)));
						PlayerPrefs.SetString("Profile"+GameManager.profile+"CharacterRace","Mensch");
						break;
					case(2): 
						newPlayer =  (Player) Instantiate(Resources.Load("Elf",typeof(Player)));
						PlayerPrefs.SetString("Profile"+GameManager.profile+"CharacterRace","Elf");
						break;
					case(3): 
						newPlayer =  (Player) Instantiate(Resources.Load("Zwerg",typeof(Player)));
						PlayerPrefs.SetString("Profile"+GameManager.profile+"CharacterRace","Zwerg");
						break;
					default: 
						newPlayer =  (Player) Instantiate(Resources.Load("Mensch",typeof(Player)));
						PlayerPrefs.SetString("Profile"+GameManager.profile+"CharacterRace","Mensch");
						break;
				}
				// A new character always starts at level 1, and the instance is handed to
				// GameManager before the main menu is shown with true.
				PlayerPrefs.SetInt("Profile"+GameManager.profile+"CharacterLevel",1);
				affectedObject.GetComponent<GameManager>().Player = newPlayer;
				affectedObject.GetComponent<GameManager>().ShowMainMenu(true);
				break;

			case ButtonEvent.CloseSelf:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				// Deactivates the whole top-level hierarchy this button belongs to, not just the
				// button.
				transform.root.gameObject.SetActive(false);
				break;

			// Fixed-price gold and diamond entries add affectedValue of the matching currency.
			// Every other entry is a real item: it needs a free inventory slot and is priced in
			// diamonds or gold depending on the showcase's mDiamond flag.
			case ButtonEvent.ShopBuyItem:
				mGameManager = affectedObject.GetComponent<GameManager>();
				mGameManagerGoldStats = mGameManager.GetComponent<GoldStats>();
				
				Player cPlayer=mGameManager.Player;
				
				mItem = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<ShopShowcase>().Item;
				centeredEntry = mSource.GetComponent<UICenterOnChild>().centeredObject;
				
				if(mGameManager != null){
					switch(mItem.mItemType){
						case GuiList.ItemType.gold:
							// Purchase calls pair their second argument with the failure window:
							// true leads to ShowWindowForNo(1), false to ShowWindowForNo(0), and
							// the same pairing is used in the other currency branches.
							if(cPlayer.Purchase(40,true)){
								cPlayer.IncreaseGold(affectedValue,false);
								mSoundManager.PlaySound(GuiList.GUISound.buy);
								Debug.Log("Increased");
							} else{
								GetComponent<ShowNoCurrency>().ShowWindowForNo(1);
							}
							break;
							
						case GuiList.ItemType.diamond1:
							if(cPlayer.Purchase(500,false)){
								cPlayer.IncreaseDiamonds(affectedValue);
								mSoundManager.PlaySound(GuiList.GUISound.buy);
								Debug.Log("Increased Diamonds 1 value:"+affectedValue.ToString());
							} else{
								GetComponent<ShowNoCurrency>().ShowWindowForNo(0);
							}							
							break;
							
						case GuiList.ItemType.diamond2:
							if(cPlayer.Purchase(2000,false)){
								cPlayer.IncreaseDiamonds(affectedValue);
								mSoundManager.PlaySound(GuiList.GUISound.buy);
								Debug.Log("Increased Diamonds 2");
							} else{
								GetComponent<ShowNoCurrency>().ShowWindowForNo(0);
							}							
							break;
							
						case GuiList.ItemType.diamond3:
							if(cPlayer.Purchase(5000,false)){
								cPlayer.IncreaseDiamonds(affectedValue);
								mSoundManager.PlaySound(GuiList.GUISound.buy);
								Debug.Log("Increased Diamonds 3");
							} else{
								GetComponent<ShowNoCurrency>().ShowWindowForNo(0);
							}							
							break;
							
						default:
							if(cPlayer.HasInvSpace() == true){
								if(mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<ShopShowcase>().mDiamond){
									int tmpPrize = 0;
									// The gold value is converted by GoldStats.PrizeToDiamond and
									// truncated toward zero by the int cast, so a converted 12.9
									// costs 12.
									tmpPrize = (int)mGameManagerGoldStats.PrizeToDiamond(mItem.getGoldValue());
									if(cPlayer.Purchase(tmpPrize,true)){
										{
											// Only consumables are cloned with Instantiate before
											// going into the inventory; every other item object is
											// moved as it is.
											if(mItem.GetComponent<Consumable>() != null) mItem = (Item) Instantiate(mItem);
											cPlayer.PutInInventory(mItem,false);
											// The centred entry's x position is read before
											// RemoveItem, so Organize can re-centre the shop near
											// where the bought item was.
											float tempCenterPos = centeredEntry.transform.localPosition.x;
											mSource.GetComponent<ShopOrganizer>().RemoveItem(mItem);
											mSource.GetComponent<ShopOrganizer>().Organize(tempCenterPos);
										}
										mSoundManager.PlaySound(GuiList.GUISound.buy);
									} else{
										GetComponent<ShowNoCurrency>().ShowWindowForNo(1);
									}
								} else if(cPlayer.Purchase(mItem.getGoldValue(),false)){
									cPlayer.PutInInventory(mItem,false);
									float tempCenterPos = centeredEntry.transform.localPosition.x;
									mSource.GetComponent<ShopOrganizer>().RemoveItem(mItem);
									mSource.GetComponent<ShopOrganizer>().Organize(tempCenterPos);
									mSoundManager.PlaySound(GuiList.GUISound.buy);
								} else{
									GetComponent<ShowNoCurrency>().ShowWindowForNo(0);
                                    mSoundManager.PlaySound(GuiList.GUISound.nogold);
								}
							} else{
								mSource.GetComponent<PopupActivator>().ActivateTarget();
							}
							break;
					}
				}

				break;
			case ButtonEvent.ShopSellItem:
				mGameManager = affectedObject.GetComponent<GameManager>();
				mGameManagerGoldStats = mGameManager.GetComponent<GoldStats>();
				
				// The sell price is GoldStats.GetSellPrice of the item's gold value, truncated to
				// int, and it is credited before the item is removed.
				mItem = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item;
				GameObject itemgoo = mSource.GetComponent<UICenterOnChild>().centeredObject;
				
				if(mGameManager != null){
					mGameManager.Player.IncreaseGold((int)mGameManagerGoldStats.GetSellPrice(mItem.getGoldValue()),false);
				}
				
				// A consumable is reduced with Sell(1) rather than destroyed, so the rest of a
				// stack can stay in the inventory.
				if(mItem is Consumable){
					((Consumable)mItem).Sell(1);
					Debug.Log("Sold Consumable");
				} else {
					Debug.Log("Sold Other Item");
					// Destroy takes effect only at the end of the frame, so the item is unparented
					// first to keep it out of the grid that Organize reads on the next step.
					mItem.transform.parent = null;
					Destroy(mItem.gameObject);
				}
				
				// Centres the inventory on the remaining grid child closest to the sold entry, as
				// found by ShopOrganizer.FindClosest.
				mSource.GetComponent<InvOrganizer>().Organize(ShopOrganizer.FindClosest(itemgoo,mSource.GetComponent<UIGrid>().GetChildList()).transform);
				
				GuiSound gst = GetComponent<GuiSound>();
                mSoundManager.PlaySound(GuiList.GUISound.sell);
				break;
				
			// Each nested test rejects the potion only when its effect matches and the stat it
			// restores is already full. For example, a plusHP potion at HPNow 50 of GetMaxHP 50
			// fails the second test. A plusAuHP potion passes when either HP or action points are
			// below their maximum.
			case ButtonEvent.UsePotion:
				GameObject itemgoo2 = mSource.GetComponent<UICenterOnChild>().centeredObject;
				Consumable cli =  mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item.GetComponent<Consumable>();
				
				mGameManager = affectedObject.GetComponent<GameManager>();
				
				
				if(cli.mUseEffect != Consumable.UseEffect.plusAP || (mGameManager.player.actionPoints < mGameManager.player.maxActionPoints) ){
					if(cli.mUseEffect != Consumable.UseEffect.plusHP || (mGameManager.player.HPNow < mGameManager.player.GetMaxHP())){
						if(cli.mUseEffect != Consumable.UseEffect.plusMana || (mGameManager.player.ManaNow < mGameManager.player.totalManaPoints() ) ){
							if(cli.mUseEffect != Consumable.UseEffect.plusAuHP || (mGameManager.player.HPNow < mGameManager.player.GetMaxHP() || mGameManager.player.actionPoints < mGameManager.player.maxActionPoints)){
								cli.UsePotion();
								mSource.GetComponent<InvOrganizer>().Organize(itemgoo2.transform.localPosition.x);
								GuiSound gst1 = GetComponent<GuiSound>();
                                mSoundManager.PlaySound(GuiList.GUISound.drink);
                                // This break leaves the whole switch, so the failure sound below
                                // plays only when one of the tests rejected the potion.
                                break;
							}
						}
					}
				}
				GuiSound gst2 = GetComponent<GuiSound>();
                mSoundManager.PlaySound(GuiList.GUISound.nogold);	
				break;

			case ButtonEvent.ShopBuySkill:
				// The skill comes from the centred ShowcaseSkill; GameManager is looked up by name
				// here rather than through affectedObject.
				SkillMin tmpSkill = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<ShowcaseSkill>().MSkill;
				
				mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
				if(mGameManager.Player.HasSkillSpace()){
					// BuySkill decides on its own whether the purchase succeeds. When it returns
					// false, the skill named in the Equals test gets window 0 and every other
					// skill gets window 1.
					if(mSource.GetComponent<ShopOrganizer>().BuySkill(tmpSkill,this)){
						GuiSound gs4 = GetComponent<GuiSound>();
                        mSoundManager.PlaySound(GuiList.GUISound.sell);
					} else{
						GuiSound gs5 = GetComponent<GuiSound>();
                        mSoundManager.PlaySound(GuiList.GUISound.nogold);
						
						if(!tmpSkill.mSkillName.Equals("Elementargeschoss")){
							GetComponent<ShowNoCurrency>().ShowWindowForNo(1);
						} else{
							GetComponent<ShowNoCurrency>().ShowWindowForNo(0);
						}
					}
				} else{
					// When HasSkillSpace returns false, the skill popup is opened and no purchase
					// is attempted.
					mSource.GetComponent<SkillPopupActivator>().ActivateTarget();
				}
				break;
				
			case ButtonEvent.ShopBuyDiamond:
				// affectedValue is added to Diamond directly, with no Purchase call.
				affectedObject.GetComponent<GameManager>().player.Diamond+= affectedValue;
				GuiSound gs6 = GetComponent<GuiSound>();
                mSoundManager.PlaySound(GuiList.GUISound.sell);
				break;
			
			case ButtonEvent.PickLanguage:
				string language;
				// affectedValue 0 to 4 selects a language name, and any other value uses the same
				// name as 0.
				switch(affectedValue){
					case 0: language = "Deutsch"; break;
					case 1: language = "English"; break;
					case 2: language = "SwedishChef"; break;
					case 3: language = "Dothraki"; break;
					case 4: language = "Germanish"; break;
					default: language = "Deutsch"; break;
				}
				affectedObject.GetComponent<GameManager>().SetLanguage(language);
				affectedObject.GetComponent<SaveManager>().SaveEquipment();
 				// The profile number is stored under ProfileLoaded before the scene reload, and
 				// the reload restarts every component, so each button's Start localises its label
 				// again in the new language.
 				PlayerPrefs.SetInt("ProfileLoaded",GameManager.profile);
 	
				Application.LoadLevel(Application.loadedLevel);
				break;

			case ButtonEvent.InvSellItem:
				mItem = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item;
				GameObject itemgo2 = mSource.GetComponent<UICenterOnChild>().centeredObject;

				mGameManager = affectedObject.GetComponent<GameManager>();
				
				// Equipped items are not sold here; IsEquippedSell.AskFor receives the item with
				// false, while the throw case below passes true.
				if(mGameManager.player.IsEpuipped(mItem) == false){
					mGameManagerGoldStats = mGameManager.GetComponent<GoldStats>();
					int tmpVal = 0;
					if(mGameManager != null){
						tmpVal = (int)mGameManagerGoldStats.GetSellPrice(mItem.getGoldValue());
						mGameManager.Player.IncreaseGold(tmpVal,false);
						
						if(mItem is Consumable){
							((Consumable)mItem).Sell(1);
						}else {
							mItem.transform.parent = null;
							Destroy(mItem.gameObject);
						}
						mSource.GetComponent<InvOrganizer>().Organize(itemgo2.transform.localPosition.x);
					}
                    mSoundManager.PlaySound(GuiList.GUISound.sell);
				} else{
					GetComponent<IsEquippedSell>().AskFor(mItem,false);
				}
				break;
				
			case ButtonEvent.InvThrowItem:
				mItem = mSource.GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>().Item;
				GameObject itemgo3 = mSource.GetComponent<UICenterOnChild>().centeredObject;

				mGameManager = affectedObject.GetComponent<GameManager>();
				
				// Throwing works like selling without any payment: the item is unparented and
				// destroyed, and the inventory is re-laid out around the old x position.
				if(mGameManager.player.IsEpuipped(mItem) == false){				
					mItem.transform.parent = null;
					Destroy(mItem.gameObject);
					mSource.GetComponent<InvOrganizer>().Organize(itemgo3.transform.localPosition.x);
					
                    mSoundManager.PlaySound(GuiList.GUISound.click);
				} else{
					GetComponent<IsEquippedSell>().AskFor(mItem,true);
				}
				break;
				
			case ButtonEvent.MoreInvSlots:
                // The nogold sound plays before the purchase is attempted, whether it then
                // succeeds or not.
                mSoundManager.PlaySound(GuiList.GUISound.nogold);
				mGameManager = affectedObject.GetComponent<GameManager>();
				mGameManagerGoldStats = mGameManager.GetComponent<GoldStats>();
				cPlayer=mGameManager.Player;
				
				// The price comes from GoldStats.mDiamondPriceInvSlot, truncated to int. A
				// successful purchase adds 5 slots and sets FocusOnEnd before the inventory is
				// shown again.
				int tmpVal2 = (int)mGameManagerGoldStats.mDiamondPriceInvSlot;
				if(cPlayer.Purchase(tmpVal2,true)){
					cPlayer.mMaxInvSlots+=5;
					mGameManager.FocusOnEnd = true;
					mGameManager.ShowInventoryGUI();
				} else{
					mSource.GetComponent<DeactivateOther>().ActivateTarget();
				}
			break;
				
			case ButtonEvent.ResumeCurrentEncounter:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ResumeCurrentEncouter();
				// Marks new shop stock for the current profile and clears merchantActive on the
				// GameManager found by type, after the encounter has resumed.
				PlayerPrefs.SetInt("Profile"+GameManager.profile+"NewShopItems",1);
				FindObjectOfType<GameManager>().merchantActive=false;
			break;
			
			case ButtonEvent.PickSpecialEncounter:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowCombatAftermath();
				break;
		
			case ButtonEvent.ShopBuyEnsurance:
				GameManager mGm1 = GameObject.Find("GameManager").GetComponent<GameManager>();
				// The insurance price from GetInsurancePrice is truncated to int. On success the
				// flag is set, the shop is re-laid out, and the profile's usage counter goes up by
				// one; PlayerPrefs.GetInt returns 0 for a missing key, so the first purchase
				// stores 1.
				int ensurancePrize = (int)mGm1.GetComponent<GoldStats>().GetInsurancePrice();
				if(mGm1.Player.Purchase(ensurancePrize,false)){
					GuiSound gs7 = GetComponent<GuiSound>();
                    mSoundManager.PlaySound(GuiList.GUISound.buy);
					mGm1.Player.goblinEnsurance = true;
					mSource.GetComponent<ShopOrganizer>().ReOrganize();
					
					PlayerPrefs.SetInt("Profile"+GameManager.profile+"EnsuranceUse",PlayerPrefs.GetInt("Profile"+GameManager.profile+"EnsuranceUse")+1);
				} else{
					GuiSound gs8 = GetComponent<GuiSound>();
                    mSoundManager.PlaySound(GuiList.GUISound.nogold);
					GetComponent<ShowNoCurrency>().ShowWindowForNo(0);
				}				
			break;
				
			case ButtonEvent.PickProfile:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				// affectedValue 1, 2 or 3 selects that profile, and any other value selects
				// profile 1.
				switch(affectedValue){
					case 1:	GameManager.profile = 1;	break;
					case 2:	GameManager.profile = 2;	break;
					case 3:	GameManager.profile = 3;	break;
					default:	GameManager.profile = 1;	break;
				}
				// A profile without a TutorialDone key is reset before ManagerPreStart loads it.
				if(!PlayerPrefs.HasKey("Profile"+GameManager.profile+"TutorialDone")){
					Debug.Log("Loading the profile caused it to reset because the tut wasnt completely done");
					affectedObject.GetComponent<GameManager>().ResetProfile();
				}
				
				affectedObject.GetComponent<GameManager>().ManagerPreStart();
			break;
			
			case ButtonEvent.ResetProfile:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				// Uses the same value-to-profile mapping as PickProfile, but always resets before
				// ManagerPreStart.
				switch(affectedValue){
					case 1:	GameManager.profile = 1;	break;
					case 2:	GameManager.profile = 2;	break;
					case 3:	GameManager.profile = 3;	break;
					default:	GameManager.profile = 1;	break;
				}
				affectedObject.GetComponent<GameManager>().ResetProfile();
				affectedObject.GetComponent<GameManager>().ManagerPreStart();

				break;

			// The following cases open external web pages in the system browser after the click
			// sound; the next three each open a fixed store search page.
			case ButtonEvent.OpenFacebook:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				Application.OpenURL("http://facebook.com/ExamplePublisher");
				break;
			case ButtonEvent.OpenSelrania:
                
				mSoundManager.PlaySound( GuiList.GUISound.click );
				Application.OpenURL( "http://store.steampowered.com/search/?snr=1_4_4__12&term=Example+publisher" );

				break;
			case ButtonEvent.OpenGartaRix:

				mSoundManager.PlaySound( GuiList.GUISound.click );
				Application.OpenURL( "http://store.steampowered.com/search/?developer=Example%20Studio" );

				break;
			case ButtonEvent.MoreGames:
                
				mSoundManager.PlaySound( GuiList.GUISound.click );
				Application.OpenURL( "http://store.steampowered.com/search/?developer=Example%20Studio" );

				break;
			case ButtonEvent.PlayClickSound:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				break;
			case ButtonEvent.OpenAchievements:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowAchievementsMenu();
				break;
			case ButtonEvent.ShowCredits:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				// Calls ShowCredits(false) on a Credits component on affectedObject, while the
				// boss dialog in ShowMainMenu goes through GameManager.ShowCredits(true).
				affectedObject.GetComponent<Credits>().ShowCredits(false);
				break;
			case ButtonEvent.OpenSettings:
                mSoundManager.PlaySound(GuiList.GUISound.click);
				affectedObject.GetComponent<GameManager>().ShowSettingsMenu();
				break;
				
			case ButtonEvent.OpenProfileSelection:
                mSoundManager.PlaySound(GuiList.GUISound.click);
					
					// Clears tutSkipped and restores tutorial from hiddenTut, then saves the
					// player before the scene reloads.
					affectedObject.GetComponent<GameManager>().tutSkipped = false;
					affectedObject.GetComponent<GameManager>().tutorial = affectedObject.GetComponent<GameManager>().hiddenTut;
					SaveManager mSaver1 = affectedObject.GetComponent<GameManager>().saver;
					mSaver1.SavePlayer();
						
					Application.LoadLevel(Application.loadedLevel);
				break;
				
				case ButtonEvent.QuitGame:
                    mSoundManager.PlaySound(GuiList.GUISound.click);
					// The player is saved through GameManager.saver before Application.Quit is
					// called.
					SaveManager mSaver2 = affectedObject.GetComponent<GameManager>().saver;
					mSaver2.SavePlayer();
					Application.Quit();
				break;

			case ButtonEvent.Retreat:
				mSoundManager.PlaySound( GuiList.GUISound.click );
				// PlayerRetreated is set first, so it is already true when
				// EndOfDungeon(false,true) runs.
				affectedObject.GetComponent<GameManager>().PlayerRetreated = true;
				affectedObject.GetComponent<GameManager>().dungeon.EndOfDungeon(false,true);
			break;
				
			default:
				break;
		}
	}
	
	/// <summary>
	/// Runs after each loot screen closes, and only after a non-boss fight while the post-fight
	/// state is AfterBattle. Random.Range(1,101) gives 1 to 100, so each dungeon chance acts as a
	/// percentage. A fresh roll is made for each option in turn, and at most one of them happens.
	/// With fountain 10 and merchant 20, a merchant appears in 90% × 20% = 18% of fights.
	/// </summary>
	private void CheckForSpecialEncounter(){
		GameManager mGameManager = affectedObject.GetComponent<GameManager>();
		
		if(!mGameManager.encounter.fighterTwo.IsThisBoss() && mGameManager.getPostFightGUI().GetComponent<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle){
			Monster mMon = mGameManager.encounter.fighterTwo as Monster;
			int tmpInt=0;
			
			tmpInt = Random.Range(1,101);
			if(tmpInt <= mGameManager.dungeon.chanceOfFountain){
				mGameManager.DoFountain();
			}
			else if(Random.Range(1,101) <= mGameManager.dungeon.chanceOfMerchant){
				mGameManager.DoMerchant();
			} else if(Random.Range(1,101) <= mGameManager.dungeon.chanceOfTreasure){
				mGameManager.DoTreasure();
			}
		}
	}

	/// <summary>
	/// Click message sent to the button object by the UI; it forwards to ClickMe.
	/// </summary>
	void OnClick(){
		ClickMe();
	}
	
	/// <summary>
	/// Started from the DoMainMenu case when a tutorial is present. Because it runs as a coroutine
	/// on this component, deactivating the button's object before the delay ends stops it, and
	/// EndOfDungeon is then never called.
	/// </summary>
	IEnumerator DelayedMainMenu(float delay) {
		yield return new WaitForSeconds(delay);
		// Reaches the dungeon through GameManager.Instance() rather than through affectedObject.
		GameManager.Instance().dungeon.EndOfDungeon(true,true);
    }
}
