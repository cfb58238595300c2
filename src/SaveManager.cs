/*
 * Saves one player profile into PlayerPrefs and rebuilds it, with every key prefixed by "Profile"
 * plus the static GameManager.profile. SavePlayer, SavePlayerSkills, SavePlayerItems and
 * SaveEquipment each write their own group of keys. LoadGame reads all of the groups back in one
 * pass: it instantiates the player prefab named by the saved race, restores stats and flags,
 * rebuilds skills and inventory, and then opens a dungeon, the main menu or the race menu. The
 * private EquipGear re-equips loaded gear by matching item names against the slot names
 * SaveEquipment stored, so both sides depend on item names staying stable. All methods reach the
 * game state through the GameManager held in manager.
 */
using System;
using System.Collections;
using UnityEngine;

public class SaveManager : MonoBehaviour
{
	/// <summary>
	/// Every save and load call dereferences this reference, so it must be set before any of them
	/// runs. Start overwrites whatever the Inspector assigned.
	/// </summary>
	public GameManager manager = null;
		
	/// <summary>
	/// Holds the debug slider's value between OnGUI calls. It starts at 1.0, which leaves
	/// Time.timeScale at normal speed until the slider is moved.
	/// </summary>
	private float gameSpeed = 1.0f;
	
	#region Getter/Setters
	/// <summary>
	/// Reads and writes the same field as the public manager, so a value assigned through either
	/// one replaces the other.
	/// </summary>
	public GameManager Manager {
		get {
			return manager;
		}
		set {
			manager = value;
		}
	}
	#endregion
	
	/// <summary>
	/// Takes the GameManager from the same GameObject. If that object has none, manager becomes
	/// null and every later save or load call fails on its first use of manager.
	/// </summary>
	void Start() {
		manager = gameObject.GetComponent<GameManager>();
	}
	
	#region Functions
	/// <summary>
	/// Reads slot i directly rather than GameManager.profile, so it can look at any profile without
	/// switching to it. It returns an empty string when that profile has never been saved.
	/// </summary>
	public string GetProfileRace(int i) {
		string res = string.Empty;
		if (PlayerPrefs.HasKey("Profile" + i + "CharacterRace")) {
			res = PlayerPrefs.GetString("Profile" + i + "CharacterRace");	
		}	

		return res;
	}
	
	/// <summary>
	/// Returns the string that SavePlayer formatted as day.month.year - hour:minute in 24-hour
	/// time, or an empty string for a slot with no save.
	/// </summary>
	public string GetProfileSaveDate(int i) {
		string res = string.Empty;
		if (PlayerPrefs.HasKey("Profile" + i + "SaveDate")) {
			res = PlayerPrefs.GetString("Profile" + i + "SaveDate");
		}
		
		return res;
	}
	
	/// <summary>
	/// A missing key yields 0 here instead of an empty string, so callers can't tell an unsaved
	/// slot from a stored level 0 by this value alone.
	/// </summary>
	public int GetProfileLevel(int i) {
		int res = 0;
		if (PlayerPrefs.HasKey("Profile" + i + "CharacterLevel")) {
			res = PlayerPrefs.GetInt("Profile" + i + "CharacterLevel");			
		}
		return res;
	}

	/// <summary>
	/// Writes stats, resources, dungeon progress, one-time flags and popup events for the active
	/// profile, then saves achievements. Skills, items and equipment are stored by the separate
	/// Save methods.
	/// </summary>
	public void SavePlayer() {
		Debug.Log("SavePlayer() called for profile " + GameManager.profile);

		// DateTime.Now is the local time, formatted with two-digit day and month and a 24-hour
		// clock.
		PlayerPrefs.SetString("Profile" + GameManager.profile + "SaveDate", string.Format("{0:dd.MM.yyyy - HH:mm}", DateTime.Now));
		// The race is stored as its ToString text. LoadGame passes this exact string to
		// Resources.Load as the player prefab path, so it has to match a prefab name.
		PlayerPrefs.SetString("Profile" + GameManager.profile + "CharacterRace", manager.Player.race.ToString());
		PlayerPrefs.SetString("Profile" + GameManager.profile + "CharacterName", manager.Player.name);	
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "CharacterLevel", manager.Player.level);
		
		//HP & MANA!
		if (manager.Player.HPNow > 0) {
			// A positive value is stored unchanged. At 0 or below, the else branch stores the full
			// total, so a reload never starts a dead player.
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerHealth", manager.Player.HPNow);
		} else {
			//we were dead, save as if we were alive and full health
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerHealth", manager.Player.totalHitPoints());
		}
		if (manager.Player.ManaNow > 0) {
			// Mana follows the same rule as health: an empty pool is stored as totalManaPoints.
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMana", manager.Player.ManaNow);
		} else {
			//we were out of mana, save as if we had full mana
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMana", manager.Player.totalManaPoints());
		}

		// Adventure points are written here; LoadGame reads them back only when the key exists.
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerAdventurePoints", manager.Player.adventurePoints);
		
		//Resources
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerGold", manager.Player.Gold);
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerDiamonds", manager.Player.Diamond);
		// LoadGame restores this value into PlayerXP under the same key name.
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerExperience", manager.Player.PlayerXP);
		
		//Dungeon Progress
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerLootedGold",manager.Player.mLootedGold);
		// Current-run progress values are kept apart from the Best... records written below.
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerCompletedLevels",manager.Player.mCompletedLevels);
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerDefeatedBosses",manager.Player.mDefeatedBosses);
		
		//Dungeon Records
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerBestLootedGold",manager.Player.mBestLootedGold);
		// Best values are copied as they stand; no comparison with the current run happens here.
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerBestCompletedLevels",manager.Player.mBestCompletedLevels);
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerBestDefeatedBosses",manager.Player.mBestDefeatedBosses);
		
		//Equipment related
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMaxInvSlots", manager.Player.mMaxInvSlots);
		// The slot limits are saved so a reload keeps the inventory and skill capacity the player
		// has earned.
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMaxSkillSlots", manager.Player.mMaxSkillSlots);
		
		// after first encounter of the low HP warning, the player gets noticed
		int iFlagTemp = 0;
		// PlayerPrefs can't hold a bool, so each flag is written as 1 or 0. LoadGame treats
		// exactly 1 as true and anything else, including a missing key, as false.
		if (manager.PlayerLowHPOnce) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerLowHpOnce", iFlagTemp);	
		
		// after first encounter of the low mana warning, the player gets noticed
		if (manager.PlayerLowMPOnce) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerLowMpOnce", iFlagTemp);

		// Records whether the player has died at least once, using the same 1/0 encoding.
		if (manager.PlayerDiedOnce) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerDiedOnce", iFlagTemp);
		
		//after the first meeting with the player, the merchant gets gone
		if (manager.PlayerMetMerchantOnce) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMetMerchantOnce", iFlagTemp);

		// The key keeps the "Fontain" spelling, and LoadGame reads the identical key.
		if (manager.PlayerMetFontainOnce) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMetFontainOnce", iFlagTemp);
		
		// Stored as 1 or 0 in the same way as the other one-time flags.
		if (manager.PlayerMetTreasureOnce) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMetTreasureOnce", iFlagTemp);	
		
		// The cave and catacombs flags are stored like the others; LoadGame reads back the same
		// keys.
		if (manager.PlayerCaveActive) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerCaveActive", iFlagTemp);
		
		if (manager.PlayerCatacombsActive) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerCatacombsActive", iFlagTemp);

		// The field is named goblinEnsurance while the key says Insurance; both sides use the key
		// "PlayerGoblinInsurance", so the two stay matched.
		if (manager.Player.goblinEnsurance) {
			iFlagTemp = 1;
		} else {
			iFlagTemp = 0;
		}
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerGoblinInsurance", iFlagTemp);
		
		// PopupEventList is written from index 0 upward, and the keys of a longer earlier list
		// after it are deleted, so a shorter list does not read back the old entries on load.
		int i = 0;
		// Each event is stored as the int from GetValue. LoadGame turns it back into an event
		// through PopupEvent.Init with that int.
		foreach(PopupEvent pE in manager.popupEventList) {
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PopupEventList" + i++, pE.GetValue());
		}
		// Example: an earlier save had 5 entries and the list now holds 3. Indexes 0 to 2 are
		// written, the loop deletes 3 and 4, and it stops at 5 because that key doesn't exist.
		while (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PopupEventList" + i))
			PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PopupEventList" + i++);
		
		// Achievements are saved as the last step of every SavePlayer call.
		AchievementManager.Instance().SaveAchievements();		
	}

	/// <summary>
	/// Writes the skill inventory as a run of PlayerSkill{n} keys starting at 0, each with XP,
	/// Equipped and Learned sub-keys.
	/// </summary>
	public void SavePlayerSkills() {
		Debug.Log("SavePlayerSkills() called");
		// The clear loop deletes PlayerSkill0, PlayerSkill1 and so on until the first missing
		// index. With keys 0 to 3 present it deletes all four and ends at i = 4. Only the base
		// keys are deleted. LoadGame stops at the first missing base key, so any sub-keys left
		// behind are never read.
		int i = 0;
		bool b = false;
		while (b == false)
		{
			b = true;
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerSkill" + i))
			{
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerSkill" + i);
				b = false;
				i++;
			}
		}

		// The catch takes any exception, not only an empty inventory. Keys written before the
		// throw stay in place, and the same log message is printed.
		try {
			SkillMin[] lSkillInventory = manager.Player.ShowSkillInventory();
			for (int savingIndex = 0; savingIndex < lSkillInventory.Length; savingIndex++)
			{
				Debug.Log("Saving " + lSkillInventory[savingIndex].name + " as PlayerSkill" + savingIndex);
				Debug.Log(lSkillInventory[savingIndex].gameObject.name + " has " + lSkillInventory[savingIndex].mSkillXp + " XP");
				Debug.Log("Saving Skill XP in PlayerSkill" + savingIndex + "XP");
				// The GameObject name is stored as the resource name. LoadGame loads it from
				// "PlayerSkills/" plus this string.
				PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerSkill" + savingIndex, lSkillInventory[savingIndex].gameObject.name);
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerSkill" + savingIndex + "XP", lSkillInventory[savingIndex].mSkillXp);
				// The slot index is 0 to 5, or -1 for a skill that isn't equipped. LoadGame equips
				// only values that are 0 or higher.
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerSkill" + savingIndex + "Equipped", SaveEquippedSkill(lSkillInventory[savingIndex]));
			    
                // PlayerPrefs has no bool type, so the learned flag is stored as 1 or 0. LoadGame
                // treats any value above 0 as learned.
                int iLearnedTemp = 0;
                if (lSkillInventory[savingIndex].mlearned)
                {
                    iLearnedTemp = 1;    
                }
                PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerSkill" + savingIndex + "Learned", iLearnedTemp);
			}
		}
		catch
		{
			Debug.Log("Player has no skills to save");
		}
	}
	
	/// <summary>
	/// Scans the first six entries of SkillSet and returns the first slot that holds this exact
	/// skill object. Empty slots are skipped. If the same skill sits in two slots, only the lower
	/// index is recorded.
	/// </summary>
	private int SaveEquippedSkill(SkillMin pSkill) {
		for (int i = 0; i < 6; i ++) {
			if (manager.Player.SkillSet[i] != null) {
				if (manager.Player.SkillSet[i] == pSkill) {
					return i;
				}
			}	
		}
		// index of this skill not found -> not equipped
		return -1;
	}
	
	/// <summary>
	/// Uses the same layout as SavePlayerSkills: the old PlayerItem{n} base keys are cleared up to
	/// the first gap, then the current inventory is written from index 0.
	/// </summary>
	public void SavePlayerItems() {
		Debug.Log("Saving Player Items");
		// Example: base keys 0 and 1 exist and 2 doesn't. Both are deleted and the loop ends at i
		// = 2. Sub-keys such as Level and Attrib1 are overwritten only for indexes that are saved
		// again.
		int i = 0;
		bool b = false;
		while (b == false)
		{
			b = true;
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerItem" + i))
			{
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerItem" + i);
				b = false;
				i++;
			}
		}

		// As in the skills save, any exception in this block ends the loop, leaves the keys
		// written so far, and logs the empty-inventory message.
		try {
			Item[] lItemInventory = manager.Player.ShowInventory();
			for (int savingIndex = 0; savingIndex < lItemInventory.Length; savingIndex++)
			{
				// The item type is stored as its enum int. LoadGame compares it with potion to
				// decide whether to build a Gear, a Weapon or a Consumable.
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex, (int)lItemInventory[savingIndex].mItemType);
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Level", lItemInventory[savingIndex].mItemLevel);
				
				// Every type ordered before potion is treated as gear and needs a Gear component.
				// If it has none, GetComponent returns null, the next line throws, and the catch
				// ends the save.
				if (lItemInventory[savingIndex].mItemType < GuiList.ItemType.potion) {
					  //Save Gear Item Attributes
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Attrib1", (int) lItemInventory[savingIndex].GetComponent<Gear>().mAttrib1);
					// The attributes are stored as enum ints and cast back to GuiList.Attrib on
					// load.
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Attrib2", (int) lItemInventory[savingIndex].GetComponent<Gear>().mAttrib2);
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Attrib3", (int) lItemInventory[savingIndex].GetComponent<Gear>().mAttrib3);
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Attrib4", (int) lItemInventory[savingIndex].GetComponent<Gear>().mAttrib4);
				}
				else if (lItemInventory[savingIndex].mItemType == GuiList.ItemType.potion) {
					//Save Item Attributes
                    PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "PercentAmount", lItemInventory[savingIndex].GetComponent<Consumable>().mAmountInPercent);
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "KindOfPotion", (int) lItemInventory[savingIndex].GetComponent<Consumable>().mKindOfPotion);
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "UseEffect", (int) lItemInventory[savingIndex].GetComponent<Consumable>().mUseEffect);
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Amount", lItemInventory[savingIndex].GetComponent<Consumable>().mAmountofConsumables);
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "UnsafeAmount", lItemInventory[savingIndex].GetComponent<Consumable>().mAmountofLoseableConsumables);
				}
				// Types ordered after potion store only type, level and pending. On load neither
				// branch builds them, so they aren't restored.
				if (lItemInventory[savingIndex].pending) {
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Pending",1);	
				}
				else {
					PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerItem" + savingIndex + "Pending",0);					
				}				
			}
		}
		catch
		{
			Debug.Log("No items in inventory to save");
		}
	}

	/// <summary>
	/// Writes the name of each of the eight slots, or deletes that slot's key when the slot is
	/// empty. Without the delete, a slot emptied since the last save would keep its old name, and
	/// LoadGame would equip a matching item again.
	/// </summary>
	public void SaveEquipment() {
		Equipment equipment = manager.Player.equipment;
		
		if (equipment.WeaponSlot != null) {
			// Only the name is stored. EquipGear on load finds the piece again by comparing
			// getName() of each loaded item with this string.
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedWeapon", equipment.WeaponSlot.getName());
		}
		else {
			// The HasKey check only skips a delete call when no name was ever stored; the result
			// is the same either way.
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedWeapon")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedWeapon");					
			}
		}
		
		// The chest slot follows the same store-or-delete rule as the weapon slot.
		if (equipment.ChestSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedChest", equipment.ChestSlot.getName());
		}
		else {
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedChest")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedChest");					
			}
		}
		
		// Same store-or-delete rule as the other slots.
		if (equipment.FootSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedFoot", equipment.FootSlot.getName());
		}
		else { 
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedFoot")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedFoot");
			}
		}
		
		// Same store-or-delete rule as the other slots.
		if (equipment.HeadSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedHead", equipment.HeadSlot.getName());
		}
		else {
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedHead")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedHead");					
			}
		}

		// Same store-or-delete rule as the other slots.
		if (equipment.LegsSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedLegs", equipment.LegsSlot.getName());
		}
		else {
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedLegs")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedLegs");					
			}
		}

		// Same store-or-delete rule as the other slots.
		if (equipment.ShoulderSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedShoulder", equipment.ShoulderSlot.getName());
		}
		else {
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedShoulder")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedShoulder");					
			}
		}

		// Same store-or-delete rule as the other slots.
		if (equipment.HandsSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedHands", equipment.HandsSlot.getName());
		}
		else {
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedHands")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedHands");					
			}
		}
		
		// The pet is stored like the other gear slots, and EquipGear matches it by name in the
		// same way.
		if (equipment.PetSlot != null) {
			PlayerPrefs.SetString("Profile" + GameManager.profile + "PlayerEquippedPet", equipment.PetSlot.getName());
		}
		else {
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerEquippedPet")) {
				PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "PlayerEquippedPet");
			}
		}
	}
	
	/// <summary>
	/// Achievements load first, whether or not the profile exists. The CharacterRace key decides
	/// between an existing profile and a new one. The action-point time and the language are read
	/// at the end in both cases.
	/// </summary>
	public void LoadGame() {	
		AchievementManager.Instance().LoadAchievements();
		// Without a saved race there is no player to rebuild, so the else branch opens the race
		// menu.
		if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "CharacterRace")) {
            Debug.Log("Instantiate player");
            Debug.Log(PlayerPrefs.GetString("Profile" + GameManager.profile + "CharacterRace"));
			
			// The saved race string is used as a Resources path for a Player prefab. The new
			// instance replaces manager.Player before any stat is applied.
			manager.Player = Instantiate(Resources.Load(PlayerPrefs.GetString("Profile" + GameManager.profile + "CharacterRace"), typeof(Player))) as Player;
			// The player gets the manager before anything else is set, since later steps such as
			// EquipSkill and EquipGear run on this instance.
			manager.Player.GiveManager(manager);
			
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "CharacterName")) {
				manager.Player.name = PlayerPrefs.GetString("Profile" + GameManager.profile + "CharacterName");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "CharacterLevel")) {
				manager.Player.level = PlayerPrefs.GetInt("Profile" + GameManager.profile + "CharacterLevel");
			}
			
			//HP
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerHealth")) {
                Debug.Log("Loading Player HP of " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerHealth"));
				// HPNow is set directly from the saved value. SavePlayer never stores a value of 0
				// or below, so a profile it wrote never loads dead.
				manager.Player.HPNow = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerHealth");
			} else {
				//set and save as full health
                Debug.Log("No Hitpoints wooot");
				// With no stored health, full health is computed and written straight back, so the
				// next load takes the first branch.
				manager.Player.InitializeHitPoints();
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerHealth", manager.Player.HPNow);				
			}
			//MANA
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerMana")) {
				manager.Player.ManaNow = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerMana");
				// alreadyLoaded is set only when mana came from the save. A freshly initialized
				// pool leaves it unchanged.
				manager.Player.alreadyLoaded = true;
			} else {
				// set and save as full mana
                Debug.Log("Oh i should init the mana points now?!");
				// Same as health: full mana is computed and saved immediately for a profile
				// without a mana key.
				manager.Player.InitializeManaPoints();
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerMana", manager.Player.ManaNow);	
			}	

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerExperience")) {
				manager.Player.PlayerXP = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerExperience");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerAdventurePoints")) {
				manager.Player.adventurePoints = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerAdventurePoints");
			}	

			// SavePlayer doesn't write PlayerActionPoints, so this value is applied only if the
			// key was stored somewhere else.
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerActionPoints")) {
				manager.Player.actionPoints = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerActionPoints");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerGold")) {
				manager.Player.Gold = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerGold");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerDiamonds")) {
				manager.Player.Diamond = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerDiamonds");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerLootedGold")) {
				manager.Player.mLootedGold = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerLootedGold");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerCompletedLevels")) {
				manager.Player.mCompletedLevels = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerCompletedLevels");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerDefeatedBosses")) {
				manager.Player.mDefeatedBosses = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerDefeatedBosses");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerBestLootedGold")) {
				manager.Player.mBestLootedGold = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerBestLootedGold");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerBestCompletedLevels")) {
				manager.Player.mBestCompletedLevels = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerBestCompletedLevels");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerBestDefeatedBosses")) {
				manager.Player.mBestDefeatedBosses = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerBestDefeatedBosses");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerMaxInvSlots")) {
				manager.Player.mMaxInvSlots = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerMaxInvSlots");
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerMaxSkillSlots")) {
				manager.Player.mMaxSkillSlots = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerMaxSkillSlots");
			}

			// Exactly 1 means true. Any other value or a missing key gives false, so the flag is
			// always set explicitly.
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerGoblinInsurance")) {
				int insu = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerGoblinInsurance");
				if(insu == 1) {
					manager.Player.goblinEnsurance = true;
				} else {
					manager.Player.goblinEnsurance = false;
				}
			} else {
				manager.Player.goblinEnsurance = false;
			}

			// The remaining flags follow the same pattern: exactly 1 means true, and anything else
			// or no key means false.
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerDiedOnce")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerDiedOnce");
				if (savedFlag == 1) {
					manager.PlayerDiedOnce = true;
				} else {
					manager.PlayerDiedOnce = false;	
				}
			} else {
				manager.PlayerDiedOnce = false;
			}

			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerLowHpOnce")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerLowHpOnce");
				if (savedFlag == 1) {
					manager.PlayerLowHPOnce = true;
				} else {
					manager.PlayerLowHPOnce = false;	
				}
			} else {
				manager.PlayerLowHPOnce = false;
			}
			
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerLowMpOnce")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerLowMpOnce");
				if (savedFlag == 1) {
					manager.PlayerLowMPOnce = true;
				} else {
					manager.PlayerLowMPOnce = false;	
				}
			} else {
				manager.PlayerLowMPOnce = false;
			}
		
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerMetMerchantOnce")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerMetMerchantOnce");
				if (savedFlag == 1) {
					manager.PlayerMetMerchantOnce = true;
				} else {
					manager.PlayerMetMerchantOnce = false;	
				}
			} else {
				manager.PlayerMetMerchantOnce = false;
			}
			
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerMetFontainOnce")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerMetFontainOnce");
				if (savedFlag == 1) {
					manager.PlayerMetFontainOnce = true;
				} else {
					manager.PlayerMetFontainOnce = false;	
				}
			} else {
				manager.PlayerMetFontainOnce = false;
			}
			
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerCaveActive")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerCaveActive");
				if (savedFlag == 1) {
					manager.PlayerCaveActive = true;
				} else {
					manager.PlayerCaveActive = false;	
				}
			} else {
				manager.PlayerCaveActive = false;
			}
			
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerCatacombsActive")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerCatacombsActive");
				if (savedFlag == 1) {
					manager.PlayerCatacombsActive = true;
				} else {
					manager.PlayerCatacombsActive = false;	
				}
			} else {
				manager.PlayerCatacombsActive = false;
			}
			
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerMetTreasureOnce")) {
				int savedFlag = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerMetTreasureOnce");
				if (savedFlag == 1) {
					manager.PlayerMetTreasureOnce = true;
				} else {
					manager.PlayerMetTreasureOnce = false;	
				}
			} else {
				manager.PlayerMetTreasureOnce = false;
			}
			
			//Recreate the popupEventList from the Value saved in the playerprefs
			for (int i = 0; PlayerPrefs.HasKey("Profile" + GameManager.profile + "PopupEventList" + i);i++) {
				int value = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PopupEventList" + i);
				PopupEvent p = new PopupEvent();
				p.Init(value);
				manager.popupEventList.Add(p);							
			}
						
			//Now that basic stats are loaded, time to load the skills
			int skillCounter = 0;
			// load skills steady until no more to load
			for (; PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerSkill" + skillCounter); skillCounter++) {
				Debug.Log("Loading Skill: " + PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerSkill" + skillCounter));
				// The path is "PlayerSkills/" plus the GameObject name that SavePlayerSkills
				// stored.
				SkillMin skill = Instantiate(Resources.Load("PlayerSkills/" + PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerSkill" + skillCounter), typeof(SkillMin))) as SkillMin;
				
				skill.mSkillXp = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerSkill" + skillCounter + "XP");
				bool learned = false;
				// A missing Learned key reads as 0, so the skill loads as not learned.
				if (PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerSkill" + skillCounter + "Learned") > 0) {
					learned = true;	
				}
				skill.mlearned = learned;

				// Every loaded skill is parented under the player's skill container, whether or
				// not it gets equipped.
				skill.transform.parent = manager.Player.mSkills;
				// A missing Equipped key reads as 0, not -1, so such a skill would be put into
				// slot 0. SavePlayerSkills always writes this key.
				if (PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerSkill" + skillCounter + "Equipped") >= 0 ){ // skill is equipped
					manager.Player.EquipSkill(skill, PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerSkill" + skillCounter + "Equipped"));
				}
			}
			// A profile with no stored skills is treated as a first load. It gets one starting
			// skill from Resources, equipped in slot 0.
			if (skillCounter == 0) { // there were no skills saved or loaded --> first game load
				// give 1st level player the first skill
				SkillMin firstSkill = Instantiate(Resources.Load("PlayerSkills/Elementargeschoss", typeof(SkillMin))) as SkillMin;
				
				firstSkill.transform.parent = manager.Player.mSkills;
				manager.Player.EquipSkill(firstSkill,0);
			}
	
			// Gear built in this loop is collected in equippables so that EquipGear can match it
			// against the saved slot names after the whole inventory exists.
			int itemCounter = 0;
			ArrayList equippables = new ArrayList();
	
			for (; PlayerPrefs.HasKey("Profile" + GameManager.profile + "PlayerItem" + itemCounter); itemCounter++) {
				int itemType = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter);
			
				//uses this condition because all gear items are sorted before weaponSkillbook and their inventory icons are placed in front of the guiHits.inventoryBG!
				if (itemType < (int)GuiList.ItemType.potion) { 
					//New Gear item, since not all gear has Gear as their class (any more)
					GameObject go = new GameObject();
					Gear gear;
					if (itemType == (int)GuiList.ItemType.weapon) {
						gear = go.AddComponent<Weapon>();
					}
					else {
						gear = go.AddComponent<Gear>();
					}
					gear.mItemType = (GuiList.ItemType)itemType;
					gear.mItemLevel = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Level");

					gear.mAttrib1 = (GuiList.Attrib) PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Attrib1");
					gear.mAttrib2 = (GuiList.Attrib) PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Attrib2");
					gear.mAttrib3 = (GuiList.Attrib) PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Attrib3");
					gear.mAttrib4 = (GuiList.Attrib) PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Attrib4");
					
					// Only exactly 1 sets pending. Otherwise the field keeps the new component's
					// default.
					if (PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Pending") == 1) {
						gear.pending = true;	
					}
					equippables.Add(gear);
					gear.transform.parent = manager.Player.mInventory;
				}

				// special case since thats the only diffenrece between Guihits.InventoryBG.count
				else if (itemType == (int)GuiList.ItemType.potion) { 
					//9 == GuiList.ItemType.potion
					GameObject go = new GameObject();
					Consumable consumable = go.AddComponent<Consumable>();
					consumable.mItemType = (GuiList.ItemType)itemType;
					consumable.mItemLevel = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Level");
					
					consumable.mAmountInPercent = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "PercentAmount");					
					consumable.mKindOfPotion = (GUILoca.GuiContent) PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "KindOfPotion");
					consumable.mUseEffect = (Consumable.UseEffect) PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "UseEffect");

					consumable.mAmountofConsumables = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Amount");
					consumable.mAmountofLoseableConsumables = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "UnsafeAmount");
					if (PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerItem" + itemCounter + "Pending") == 1) {
						consumable.pending = true;	
					}
					consumable.transform.parent = manager.Player.mInventory;
				}
			}
			// Runs before the starter-weapon check. With no saved items the list is empty and
			// nothing gets equipped here.
			EquipGear(equippables);
			// A profile with no stored items is treated as a first load. It gets a StarterWeapon
			// from Resources, placed in the inventory and equipped.
			if(itemCounter == 0) { // there were no items saved or loaded --) 1st load
				// there must always be a WeaponSlotset and a Weapon
				Weapon weapon = Instantiate(Resources.Load("StarterWeapon", typeof(Weapon))) as Weapon;
				
				weapon.transform.parent = manager.Player.mInventory;
				manager.Player.EquipGear(weapon);
			}

			// The ActiveDungeon keys aren't written in this class. A missing ActiveDungeonLevel
			// reads as 0.
			if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "ActiveDungeon")) {
				// The main menu opens only for dungeon 0 at level 1. Example: dungeon 0, level 1
				// goes to the main menu. Dungeon 2, level 1 or dungeon 0, level 3 starts that
				// dungeon at the stored level and spawn index.
				if (PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeon") != 0 || PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeonLevel") != 1) {
					Debug.Log("Loading dungeon number " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeon") + " at progressCounter " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeonLevel"));
					// StartDungeon runs first, because SetDungeonProgress is then called on the
					// manager's dungeon.
					manager.StartDungeon(PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeon"), false);			
					manager.dungeon.SetDungeonProgress(PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeonLevel"), PlayerPrefs.GetInt("Profile" + GameManager.profile + "ActiveDungeonSpawnIndex"));
				}
				else {
					manager.ShowMainMenu(true);	
				}
			}
			else {
				manager.ShowMainMenu(true);
			}
		} else {
			// No saved race means a new profile, so the player chooses a race and the player
			// object stays unbuilt.
			manager.ShowRaceMenu();
		}

		// After the game is loaded, the APgen datetime is read to calculate away the AP
        
		if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "LastAPDateTime"))
        {
            // The stored string goes through DateTime.Parse using the current culture. This step
            // also runs for a profile without a race.
            Debug.Log("Loading LastAPDateTime as "+DateTime.Parse(PlayerPrefs.GetString("Profile" + GameManager.profile + "LastAPDateTime")));
			manager.LastAPDateTime = DateTime.Parse(PlayerPrefs.GetString("Profile" + GameManager.profile + "LastAPDateTime"));
        }
        else
        {
            // With no stored time, the current time is used, so no time has passed for any
            // catch-up based on it.
            manager.LastAPDateTime = DateTime.Now;
        }
		
		// GameLanguage has no profile prefix, so all profiles share one language setting.
		if (PlayerPrefs.HasKey("GameLanguage")) {
			manager.SetLanguage(PlayerPrefs.GetString("GameLanguage"));		
		}
	}
	
	/// <summary>
	/// Each loaded gear item is checked against all eight stored slot names. A missing slot key
	/// reads as an empty string, which matches only an item whose name is empty. Two items with the
	/// same name as one stored slot are both passed to EquipGear in list order.
	/// </summary>
	private void EquipGear(ArrayList pGear) {
		Equipment equipment = manager.Player.equipment;
		
		foreach(Gear item in pGear) {
			// WEAPON
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedWeapon")) {
				// Equipment.EquipGear gets the item itself; these checks decide only whether it is
				// equipped, not which slot it goes to.
				equipment.EquipGear(item);
			}
			
			// CHEST	
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedChest")) {
				equipment.EquipGear(item);
			}
			
			// FOOT
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedFoot")) {
				equipment.EquipGear(item);
			}
			
			// HEAD
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedHead")) {
				equipment.EquipGear(item);
			}
			
			// LEGS
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedLegs")) {
				equipment.EquipGear(item);
			}
	
			// SHOULDER
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedShoulder")) {
				equipment.EquipGear(item);
			}

			// HANDS
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedHands")) {
				equipment.EquipGear(item);
			}
			
			// PET
			if (item.getName() == PlayerPrefs.GetString("Profile" + GameManager.profile + "PlayerEquippedPet")) {
				equipment.EquipGear(item);
			}
		}
	}

	#endregion

    /// <summary>
    /// Draws the debug speed slider only while GameManager.Instance().showDebugGui is true.
    /// </summary>
    void OnGUI()
    {
	if (GameManager.Instance().showDebugGui){
        // The area is sized from the screen. On a 1920 by 1080 screen it starts at x 320, y 10 and
        // measures 640 by 540 pixels.
        GUILayout.BeginArea(new Rect(Screen.width / 6, 10, (Screen.width / 3), (Screen.height / 2)));
        GUILayout.BeginVertical();

        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();

        GUILayout.Label("Game Speed");
        // The slider runs from 0 to 3. At 0 the game pauses, and 3 is triple speed.
        gameSpeed = GUILayout.HorizontalSlider(gameSpeed, 0.0f, 3.0f);
        // The timeScale is reapplied on every OnGUI pass while the panel shows. After the debug
        // GUI is turned off, the last value stays in effect.
        Time.timeScale = gameSpeed;

        GUILayout.EndVertical();
        GUILayout.EndArea();}

    }
}
