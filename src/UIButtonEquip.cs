using UnityEngine;

/// <summary>
/// One button component drives either the right-hand (equip/unequip) or left-hand
/// (learn/upgrade/buy slot) action, chosen by mIsButton1; mFunction decides what a click does and
/// is recomputed after every click.
/// </summary>
public class UIButtonEquip : MonoBehaviour {

	private Player mPlayer;
	public SkillSlotOrganizer mSkillOrga;
	public UICenterOnChild mSlideOrga;
	public UISkillEvolution mEvolutionLib;
	private GuiList.ButtonFunction mFunction;
	public GuiSoundManager mSoundManager;
	private GameManager mGameManager;

	public bool mIsButton1 = true;

	// Use this for initialization
	void OnEnable () {
		// Looked up on every enable so the player reference stays current; throws if no object
		// named "GameManager" exists in the scene.
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		mSoundManager = GameObject.Find("GuiSoundManager").GetComponent<GuiSoundManager>();
		mPlayer = mGameManager.Player;
	}

	void Start () {
		
		// GUILoca is added at runtime, so the label is localized once from whatever key text it
		// holds at start.
		gameObject.AddComponent<GUILoca>();
		UILabel label = GetComponentInChildren<UILabel>();
		label.text = GetComponent<GUILoca>().Loca(label.text);
	}

	void OnClick () {
		Debug.Log("function: " + mFunction.ToString());
		// Each case works on the skill centered in the slide list, so centeredObject must hold a
		// ShowcaseSkill for Equip, Unequip, Upgrade and EvolutionAccept.
		switch (mFunction) {
			
		case GuiList.ButtonFunction.Equip:
			// Equip actual Skill
			// sfx:
			mSoundManager.PlaySound(GuiList.GUISound.click);
			
			// Slot numbers are one-based while EquipSkill takes a zero-based index, e.g. slot 1
			// becomes index 0.
			mPlayer.EquipSkill(mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill, mSkillOrga.SkillSlotActive.mSkillNumber-1);
			mSkillOrga.PlaceSkills();
			
			break;
			
		case GuiList.ButtonFunction.Unequip:
			// Unequip actual Skill
			// sfx:
			mSoundManager.PlaySound(GuiList.GUISound.click);
			
			// Equipping null clears the slot rather than removing a specific skill.
			mPlayer.EquipSkill(null, mSkillOrga.SkillSlotActive.mSkillNumber-1);
			mSkillOrga.PlaceSkills();

			break;
				
		case GuiList.ButtonFunction.None:
			// nothing to do
			// sfx:
			mSoundManager.PlaySound(GuiList.GUISound.click);
			break;
			
		case GuiList.ButtonFunction.Upgrade:
			// Wenn kein weiterer Skill-Level
			if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill.mSkillXp >= 4) {
				// Level 4 is the cap; leaving here also skips the click sound and the price check.
				break;
			}

			// upgrade actual Skill
			// sfx:
			mSoundManager.PlaySound(GuiList.GUISound.click);
	
			SkillMin skill = mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill;
			Transform skillTrans = mSlideOrga.centeredObject.transform;

			int price = skill.GetPrice();
			
			// Equal to the balance is enough, e.g. price 30 with 30 points leaves 0.
			if (price <= mGameManager.Player.adventurePoints) {
				
				// Reduce Currencies
				mGameManager.Player.adventurePoints -= price;
				transform.parent.GetComponentInChildren<UIShowAdventurePoints>().Show();
				
				// Adjust Skill Level
				skill.mSkillXp++;
				
				// call Evolutions or else
				if (skill.mSkillXp >= 4) {
					Debug.Log("Skillname: " + mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill.mAnimation);
					SkillMin[] eves = mEvolutionLib.SkillEvolutions(mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill.mAnimation);
					if (eves != null) {
						foreach (SkillMin eve in eves) {
							eve.transform.parent = mGameManager.Player.mSkills.transform;
							eve.mlearned = false;
						}
					}
				}
				Debug.Log("Transform: " + skillTrans.gameObject);
				// Re-sorting uses the transform captured before the purchase so the same skill
				// stays in focus.
				mSlideOrga.GetComponent<SkillOrganize>().Organize(skillTrans);
				
			}
			else {
				GetComponent<ShowNoCurrency>().ShowWindowForNo(2);
			}
				
			break;
		case GuiList.ButtonFunction.EvolutionAccept:
			// activate Skills/Evolutions
			// - check currency, activate skill, increase level
			
			// sfx:
			mSoundManager.PlaySound(GuiList.GUISound.click);
			
			SkillMin evolution = mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill;
			Transform evolutionTrans = mSlideOrga.centeredObject.transform;
			
			int learnPrice = evolution.GetPrice();
			
			if (learnPrice <= mGameManager.Player.adventurePoints) {
				
				// Reduce Currencies
				mGameManager.Player.adventurePoints -= learnPrice;
				transform.parent.GetComponentInChildren<UIShowAdventurePoints>().Show();
				
				// Adjust Skill Level
				evolution.mlearned = true;
				
				// The achievement tracker is optional, so learning still works when no instance
				// exists.
				if (SkilltreeAchievements.Instance != null) {
					SkilltreeAchievements.Instance.IncLearnedSkills(mGameManager.player.CountLearnedSkills());
				}
				
				mSlideOrga.GetComponent<SkillOrganize>().Organize(evolution);
				mSkillOrga.PlaceSkills();
			}
			else {
				// Nicht genuegend Adventurepoints
				GetComponent<ShowNoCurrency>().ShowWindowForNo(2);
			}
						
			break;
		case GuiList.ButtonFunction.BuyInv:
			int slotPrice = (int)mGameManager.GetComponent<GoldStats>().mDiamondPriceSkillSlot;
			
			// The true flag is passed for the diamond price of a slot; on failure a popup is shown
			// instead of a slot being added.
			if (mPlayer.Purchase(slotPrice, true)) {
				mPlayer.mMaxSkillSlots++;
			}
			else {
				GetComponent<PopupActivator>().ActivateTarget();
			}
			break;
		}
		
		// Change Button Function
		ChooseFunction();
		
	}
	
	/// <summary>
	/// A null skill forces a refresh; a non-null skill only counts when it is the centered one, so
	/// callers for other skills leave the button as None.
	/// </summary>
	public void ChooseFunction (SkillMin skill = null) {
		
		// Button on right bottom (equip/upgrade Skills)
		if (mIsButton1) {
			mFunction = GuiList.ButtonFunction.None;
			// Any missing slot, centered object or ShowcaseSkill leaves the button as None, which
			// disables it.
			if (mSkillOrga.SkillSlotActive != null && mSlideOrga.centeredObject != null && mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>() != null) {
				
				// wenn im SkillSlotOrganizer ein Skill aktiv ist
				// und die selbe Klasse hat wie der im CenterOnChild
				// oder ChooseFunction nicht von der CenterOnChild aufgerufen wird (Klasse gibt)
				if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill == skill
				    || skill == null) {
					
					// wenn Skill learned
					if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill.mlearned) {
						// wenn SlketonSkill gleich ist mit dem ausgewaehlten
						if (mSkillOrga.SkillSlotActive.Skill != null && mSkillOrga.SkillSlotActive.Skill.Equals(mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill)) {
							mFunction = GuiList.ButtonFunction.Unequip;
						}
						else {
							mFunction = GuiList.ButtonFunction.Equip;
						}
					}
				}
			}
			
			
		}
		// Button on left bottom(evolutions, buy inventory)
		else {
			mFunction = GuiList.ButtonFunction.None;
			// A centered Showcase without a ShowcaseSkill is taken as an inventory slot and offers
			// BuyInv.
			if (mSlideOrga.centeredObject != null
			    && mSlideOrga.centeredObject.GetComponent<Showcase>() != null) {
				// Wenn auf Skill... 
				if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>() != null) {
					// und auf keine Evolution
					if (mSlideOrga.GetComponent<SkillOrganize>().mEvolutions == null) {
						
						// Wenn Skill nicht null
						if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill != null) {

							// und Skill der selbe ist wie der actual oder ChooseFunction ohne Skill aufgerufen wird
							if (skill == null || mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill == skill) {
								
								// wenn Skill noch nicht gelernt 
								// wenn Skill schon gelernt - upgrade
								if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill.mlearned) {
									// A learned skill at level 4 falls through to None, so a maxed
									// skill disables this button.
									if (mSlideOrga.centeredObject.GetComponent<ShowcaseSkill>().MSkill.mSkillXp < 4) {
										mFunction = GuiList.ButtonFunction.Upgrade;
										
										// falls Tutorial was tut
										if (mGameManager.tutorial != null) {
											// The tutorial hint, where the button has one, is hidden
											// once upgrading is available and shown while the skill
											// still has to be learned.
											if (mGameManager.Globals.GetGlobal("Skill Upgrade") == "true" && transform.Find("New Olli") != null) {
												transform.Find("New Olli").gameObject.SetActive(false);
											}
										}
									}
								}
								else {
									mFunction = GuiList.ButtonFunction.EvolutionAccept;

									// falls Tutorial was tut
									if (mGameManager.tutorial != null) {
										if (mGameManager.Globals.GetGlobal("Skill Upgrade") == "true" && transform.Find("New Olli") != null) {
											transform.Find("New Olli").gameObject.SetActive(true);
										}
									}
								}
								
							}
						}
					}
					// bei Anklicken von Evolution bleibt Button-Funktion...
					else {
						mFunction = GuiList.ButtonFunction.EvolutionDecline;
					}
				}
				// wenn auf Inventory slot
				else {
					mFunction = GuiList.ButtonFunction.BuyInv;
				}
			}

		}
		// Equipped markers are refreshed before the label so both reflect the same state.
		mSlideOrga.gameObject.GetComponent<SkillOrganize>().UpdateEquipped();
		ChangeAppearance();
	}

	public void ChangeAppearance() {
		// Re-enabled first; only the None case disables the button again.
		GetComponent<UIButton>().isEnabled = true;
		
		switch (mFunction) {
			
		case GuiList.ButtonFunction.Equip:
			GetComponent<ChangeText>().mText.enabled = true;
			// Labels are German keys passed to ChangeText.
			GetComponent<ChangeText>().ChangeLabel("Ausruesten");
			break;
			
		case GuiList.ButtonFunction.Unequip:
			GetComponent<ChangeText>().mText.enabled = true;
			GetComponent<ChangeText>().ChangeLabel("Abruesten");
			break;
			
		case GuiList.ButtonFunction.Sell:
			GetComponent<ChangeText>().mText.enabled = true;
			GetComponent<ChangeText>().ChangeLabel("Verkaufen");
			break;
			
		case GuiList.ButtonFunction.Upgrade:
			GetComponent<ChangeText>().mText.enabled = true;
			GetComponent<ChangeText>().ChangeLabel("Verbessern");
			break;
			
		case GuiList.ButtonFunction.BuyInv:
			GetComponent<ChangeText>().mText.enabled = true;
			GetComponent<ChangeText>().ChangeLabel("Kaufen");
			break;
		
		case GuiList.ButtonFunction.EvolutionAccept:
			GetComponent<ChangeText>().mText.enabled = true;
			GetComponent<ChangeText>().ChangeLabel("Erlernen");
			break;
		
		case GuiList.ButtonFunction.EvolutionDecline:
			GetComponent<ChangeText>().mText.enabled = true;
			GetComponent<ChangeText>().ChangeLabel("Abbruch");
			break;
				
		case GuiList.ButtonFunction.None:
			GetComponent<ChangeText>().mText.enabled = false;
			GetComponent<UIButton>().isEnabled = false;
			// The hint child may be absent, so it is looked up with a null check here.
			Transform oli = transform.Find("New Olli");
			if (oli != null) {
				oli.gameObject.SetActive(false);
			}
			break;
				
		}
	}
	
}
