/*
 * Holds the player's progress: currency, experience and level, and inventory and skills kept as
 * child components, with profile-keyed PlayerPrefs and achievement hooks. Start calls InitPlayer,
 * which finds the GameManager, registers this object as manager.Player, applies the race bonus and
 * computes hit and mana points. The manager field must be set, by InitPlayer or GiveManager,
 * before the Gold and Diamond setters, gear changes, gold gains or loot handling run. Items looted
 * in a dungeon carry a pending flag: they are destroyed on death unless goblinEnsurance is set,
 * and they are kept once SecurePendingItems runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Player : Combatant {
	//Variables

	public enum Race{Mensch,Elf,Zwerg};

    /// <summary>
    /// Awake localizes this value and uses the result as the GameObject's name.
    /// </summary>
    public string characterClass;
	public int actionPoints;
    /// <summary>
    /// AddActionPoints clamps actionPoints to this ceiling.
    /// </summary>
    public int maxActionPoints = 30;

    public int experiencePoints;
	
	public int adventurePoints;
	/// <summary>
	/// Holds only the amount from the most recent GetExperience call.
	/// </summary>
	public int lastXpInc;

    /// <summary>
    /// Backing store for gold, starting at 100; code should write it through mGold so that the
    /// leaderboard upload happens.
    /// </summary>
    private int mStoredGold = 100;
    private int mDiamond = 0;
    /// <summary>
    /// Set by LevelUp and cleared by LevelUpReward, so it marks a level-up whose healing has not
    /// yet been granted.
    /// </summary>
    private bool leveled;
    public Transform mInventory;
    public Transform mSkills;
    public Race race;

    /// <summary>
    /// Both limits are compared against counts of child components, not against a separate list.
    /// </summary>
    public int mMaxInvSlots = 10;
    public int mMaxSkillSlots = 7;

    //Steam Leaderboards
    public int mLootedGold = 0;
    /// <summary>
    /// Keeps the highest dungeon level passed to CompletedDungeonLevel, not a count of completions.
    /// </summary>
    public int mCompletedLevels = 0;
    public int mDefeatedBosses = 0;
    public int mBestLootedGold = 0;
    public int mBestCompletedLevels = 0;
    public int mBestDefeatedBosses = 0;

    /// <summary>
    /// Protects against one death only: LosePendingItems clears it after using it.
    /// </summary>
    public bool goblinEnsurance = false;
	public bool alreadyLoaded = false;

	
	/// <summary>
	/// Set by InitPlayer or GiveManager; members that award achievements or read the dungeon state
	/// read it.
	/// </summary>
	private GameManager manager;

    /// <summary>
    /// Every write, including += and -=, uploads the new total to the "Gold" leaderboard whenever a
    /// SteamLink instance exists.
    /// </summary>
    private int mGold
    {
        get
        {
            return mStoredGold;
        }
        set
        {
            mStoredGold = value;
            if (SteamLink.Instance != null)
            {
                SteamLink.LeaderBoard.UploadScore(mStoredGold, "Gold");
            }
        }
    }

    /// <summary>
    /// Adds the 50000-gold achievement check on top of the leaderboard upload done by mGold.
    /// </summary>
    public int Gold
    {
        get
        {
            return mGold;
        }
        set
        {
            mGold = value;
            if(mGold >= 50000)
            {
                manager.GiveAchievement("Earn_50k");
            }
        }
    }

    /// <summary>
    /// The checks are cumulative, so setting 20 awards the 5, 10 and 20 diamond achievements in
    /// that order; IncreaseDiamonds and Purchase write mDiamond directly and skip these checks.
    /// </summary>
    public int Diamond
    {
        get
        {
            return mDiamond;
        }
        set
        {
            mDiamond = value;
            if (mDiamond >= 5)
            {
                manager.GiveAchievement("Earn_5Diamonds");
            }
            if (mDiamond >= 10)
            {
                manager.GiveAchievement("Earn_10Diamonds");
            }
            if (mDiamond >= 20)
            {
                manager.GiveAchievement("Earn_20Diamonds");
            }
            if (mDiamond >= 50)
            {
                manager.GiveAchievement("Earn_50Diamonds");
            }
        }
    }

    public void GiveManager(GameManager pManager)
    {
        manager = pManager;
    }

	// Check if inventory has space
    public bool HasInvSpace()
    {
        // Counts every active Item component under the player; with 9 items and 10 slots it
        // returns true, and with 10 it returns false.
        return ShowInventory().Length < mMaxInvSlots;
    }

    /// <summary>
    /// Uses &lt;= rather than &lt;, because the count already includes the items to be added.
    /// </summary>
    public bool HasInvSpace(int pAdd)
    {
        // With 8 items and 10 slots, adding 2 gives 10, which still fits.
        return ShowInventory().Length + pAdd <= mMaxInvSlots;
    }

    public bool HasSkillSpace()
    {
        // Counts through ShowSkillInventory, so the base attack in autoHit does not take a slot.
        return ShowSkillInventory().Length < mMaxSkillSlots;
    }

    public bool Leveled
    {
        get { return leveled; }
        set { this.leveled = value; }
    }

	public int PlayerXP
	{
		get{return experiencePoints;}
		set{experiencePoints = value; }
	}
	
	void Awake () {
		// CombatantAwake runs before the name is set.
		CombatantAwake();
        PlayerLoca my_loca = gameObject.AddComponent<PlayerLoca>();
        this.gameObject.name = my_loca.Loca(characterClass);
    }

	void Start () 
	{
		InitPlayer();
	}

    public void InitPlayer()
    {
        // Looks up the object named "GameManager" each time, so InitPlayer also repairs a missing
        // manager reference.
        manager = GameObject.Find("GameManager").GetComponent<GameManager>();
        //Initialize
        manager.Player = this;
        // The bonus is added on every call, so calling InitPlayer twice gives +2 to the stat.
        switch (race)
        {
            case Race.Mensch:
                strength += 1;
                break;
            case Race.Elf:
                intelligence += 1;
                break;
            case Race.Zwerg:
                endurance += 1;
                break;
        }

        // Level adjustment runs before the HP and mana totals, so those totals see the stats for
        // the current level.
        AdjustByLevel();
        hitPoints = (5 * totalEndurance()) + 30;
        hitPoints = totalHitPoints();
        manaPoints = totalManaPoints();
        UpdateTotalManaPoints(false);
        //end initialize
    }

    public Item[] ShowInventory()
    {
        return GetComponentsInChildren<Item>();
    }

    public Gear[] ShowGearInventory()
    {
        return GetComponentsInChildren<Gear>();
    }

	public SkillMin[] ShowSkillInventory()
	{
		// Assumes autoHit is exactly one of the child SkillMin components, because the result
		// array is sized one short of the full list.
		SkillMin[] allSlots = GetComponentsInChildren<SkillMin>();
        SkillMin[] exceptPlayerBaseAttack = new SkillMin[allSlots.Length - 1];
        int nextSlotForException = 0;
        foreach(SkillMin tempSkill in allSlots)
        {
            if (tempSkill != autoHit)
            {
                exceptPlayerBaseAttack[nextSlotForException] = tempSkill;
                nextSlotForException++;
            }
        }

        List<SkillMin> newList = new List<SkillMin>(exceptPlayerBaseAttack);
        // The order comes from SkillMin's own comparison, not from slot position.
        newList.Sort();
        return newList.ToArray();
	}

    public int CountSkills()
    {
        return ShowSkillInventory().Length;
    }

    /// <summary>
    /// Counts directly, without building the array, and excludes autoHit and unlearned skills.
    /// </summary>
    public int CountLearnedSkills()
    {
        int retVal = 0;
        foreach (SkillMin skill in GetComponentsInChildren<SkillMin>())
        {
            if (skill != autoHit && skill.mlearned == true)
            {
                retVal++;
            }
        }

        return retVal;
    }

	/// <summary>
	/// Sets both the maximum and the current HP, so it fully heals, unlike UpdateHitPointsRelative.
	/// </summary>
	public void InitializeHitPoints()
    {
        hitPoints = (5 * totalEndurance()) + 30;
        hitPoints = totalHitPoints();
        HPNow = hitPoints;
    }

    public void InitializeManaPoints()
    {
        UpdateTotalManaPoints(true);
        manaPoints = totalManaPoints();
        currentMana = manaPoints;
    }

	/// <summary>
	/// After delegating to Equipment, recomputes HP and then mana; outside a dungeon
	/// (manager.dungeon is null) the mana update runs with true and then with false, inside only
	/// with false. UnEquipGear and RecalcStats use the same sequence.
	/// </summary>
	public void EquipGear(Gear pGear)
	{
        GetComponent<Equipment>().EquipGear(pGear);
		//Update
        UpdateHitPointsRelative();
        if (manager.dungeon == null)
        {
            UpdateTotalManaPoints(true);
        }
        UpdateTotalManaPoints(false);
	}

	public void UnEquipGear(Gear pGear)
	{
		// Clears whatever occupies the slot of pGear's item type, not the specific instance.
		GetComponent<Equipment>().UnEquipSlot(pGear.mItemType);
		//Update
        UpdateHitPointsRelative();
        if (manager.dungeon == null)
		{
			UpdateTotalManaPoints(true);
		}
		UpdateTotalManaPoints(false);
	}

    public void RecalcStats()
    {
        UpdateHitPointsRelative();
        if (manager.dungeon == null)
        {
            UpdateTotalManaPoints(true);
        }
        UpdateTotalManaPoints(false);
    }

    /// <summary>
    /// Clears every slot that already holds pSkill first, so a skill sits in one slot; whatever was
    /// in pSlot is overwritten, and pSlot must lie within SkillSet.
    /// </summary>
    public void EquipSkill(SkillMin pSkill, int pSlot)
    {
        UnEquipSkill(pSkill);
        SkillSet[pSlot] = pSkill;
    }

    public void UnEquipSkill(SkillMin pSkill)
    {
        for(int i=0;i<SkillSet.Length;i++)
        {
            if (pSkill == SkillSet[i])
            {
                SkillSet[i] = null;
            }
        }
    }
	
	/// <summary>
	/// Saves the new total and levels up at most once per call, even when the surplus covers more
	/// than one threshold.
	/// </summary>
	public void GetExperience (int newXP)
	{
        Debug.Log("Player gets " + newXP + " XP");
		lastXpInc = newXP;
		experiencePoints += newXP;
		PlayerPrefs.SetInt ("Profile"+GameManager.profile+"PlayerExperience", experiencePoints);
		if (experiencePoints >= NeededXP())
		{
			LevelUp(true);
		}
	}
	
	public int NeededXP ()
	{
		// Queries the PlayerGlobalInfo on the GameManager object for the current level, so its
		// result changes once level is incremented.
		PlayerGlobalInfo stats = GameObject.Find ("GameManager").GetComponent<PlayerGlobalInfo>();
		return stats.NeededXpForLevel(level);
	}
	
	/// <summary>
	/// With adjustXp false, the level rises without spending experience.
	/// </summary>
	public void LevelUp (bool adjustXp)
	{
		Debug.Log ("Huzzah! Player is now level " + (level+1));
       
        //Update Steam Leaderboard
        if (SteamLink.Instance != null)
        {
            // Uploads level + 1 because the increment happens further down.
            SteamLink.LeaderBoard.UploadScore(level + 1, "Level");
        }
				
		if(adjustXp)
		{
			// Runs before level++, so the threshold of the level being left is spent: at level 4
			// with 250 XP and 200 needed, 50 XP remain and the level becomes 5.
			experiencePoints = experiencePoints - NeededXP(); 
		}
        // During prefight the popup is queued with value -2, the level-up marker PopupEvent
        // documents; otherwise the post-fight GUI shows it at once.
        if (GameManager.Instance().PrefightIsActive())
        {
            PopupEvent myPopupEvent = new PopupEvent();
            myPopupEvent.Init(-2);
            GameManager.Instance().popupEventList.Add(myPopupEvent);
        }
        else
        {
            GameManager.Instance().getPostFightGUI().GetComponent<LevelUpWorker>().ShowPopup();
        }
		
		PlayerPrefs.SetInt ("Profile"+GameManager.profile+"PlayerExperience", experiencePoints);
		level++;
		PlayerPrefs.SetInt ("Profile"+GameManager.profile+"CharacterLevel", level);
		Leveled = true;
        AdjustByLevel();
		adventurePoints += 10;

        // Checked after the increment, so reaching level 5 awards Reach_Level5.
        switch (level)
        {
            case 5: manager.GiveAchievement("Reach_Level5");
              break;
            case 25: manager.GiveAchievement("Reach_Level25");
              break;
            case 50: manager.GiveAchievement("Reach_Level50");
              break;
        }
    }
	
	
	
	/// <summary>
	/// Refills HP and mana to the recomputed maxima and clears the pending level-up flag.
	/// </summary>
	public void LevelUpReward ()
	{
        Debug.Log("Healing because of Level up");
        UpdateHitPointsRelative();
        UpdateTotalManaPoints(false);
        ManaNow = manaPoints;
			HPNow = hitPoints;
        Leveled = false;
	}

    /// <summary>
    /// Scans every slot without stopping early; true if pSkill appears in any slot.
    /// </summary>
    public bool IsEquipped(SkillMin pSkill)
    {
        bool eintrag = false;
        for (int i = 0; i < SkillSet.Length; i++)
        {
            if (pSkill == SkillSet[i])
            {
                eintrag = true;
            }
        }
        return eintrag;
    }

    public bool IsEpuipped(Item pItem)
    {
        return GetComponent<Equipment>().IsEquipped(pItem);
    }

    /// <summary>
    /// Persists the new count, but skips the Diamond setter, so no diamond achievements are checked
    /// here.
    /// </summary>
    public void IncreaseDiamonds(int pDiamonds)
    {
        mDiamond += pDiamonds;
        PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerDiamonds", mDiamond);

    }

    /// <summary>
    /// When pLoot is true, counts the gold toward mLootedGold and adds pGold to each of the four
    /// gold-drop achievements; any gain is then uploaded through mGold, persisted and checked
    /// against the 50000 mark.
    /// </summary>
    public void IncreaseGold(int pGold, bool pLoot)
    {
        //Steam Part Start
        if (pLoot)
        {
            mLootedGold += pGold;
            AchievementManager aManager = manager.GetComponent<AchievementManager>();
            aManager.IncrementAchievement("250_Golddrop", pGold, -1);
            aManager.IncrementAchievement("1000_Golddrop", pGold, -1);
            aManager.IncrementAchievement("2500_Golddrop", pGold, -1);
            aManager.IncrementAchievement("5000_Golddrop", pGold, -1);
        }
        //Steam Part End
        mGold += pGold;

        PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerGold", mGold);
        if(mGold>=50000)
        {
            manager.GiveAchievement("Earn_50k");
        }

    }

    /// <summary>
    /// Does nothing unless i beats the stored record, so replaying a finished level advances no
    /// win-streak achievement.
    /// </summary>
    public void CompletedDungeonLevel(int i)
    {
        Debug.Log("CompletedDungeonLevel: " + i);
        if (i > mCompletedLevels)
        {
            mCompletedLevels = i;
            AchievementManager aManager = manager.GetComponent<AchievementManager>();
            aManager.IncrementAchievement("10_Winstreak", 1, i);
            aManager.IncrementAchievement("25_Winstreak", 1, i);
            aManager.IncrementAchievement("50_Winstreak", 1, i);
            aManager.IncrementAchievement("75_Winstreak", 1, i);
            aManager.IncrementAchievement("100_Winstreak", 1, i);
        }
    }

    public void BossDefeated()
    {
        mDefeatedBosses++;
    }

    /// <summary>
    /// On an insufficient balance it returns false and changes nothing: with 100 gold, a price of
    /// 150 fails. Gold payments go through mGold and so upload the new total.
    /// </summary>
    public bool Purchase(int pAmount, bool pDiamond)
    {
        bool retVal = false;
        if (pDiamond)
        {
            if (mDiamond >= pAmount)
            {
                mDiamond -= pAmount;
                retVal = true;
                PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerDiamonds", mDiamond);
            }
        }
        else
        {
            if (mGold >= pAmount)
            {
                mGold -= pAmount;
                retVal = true;
                PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerGold", mGold);
            }
        }

        return retVal;
    }

    /// <summary>
    /// Finds the "Gear" child on first use. A consumable whose mKindOfPotion matches a stack
    /// already there is merged into that stack: the amount rises by one, the loseable count too
    /// when pending is true, and the incoming object is destroyed.
    /// </summary>
    public void PutInInventory(Item pItem, bool pending = true)
    {
        if (mInventory == null) mInventory = GetInventoryChild();

        if (pItem is Consumable)
        {
            Consumable[] inventory = mInventory.GetComponentsInChildren<Consumable>();
            Consumable cItem = (Consumable)pItem;
            for (int z = 0; z < inventory.Length; z++)
            {
                if (cItem.mKindOfPotion == inventory[z].mKindOfPotion)
                {
                    inventory[z].mAmountofConsumables += 1;
                    if (pending)
                    {
                        inventory[z].mAmountofLoseableConsumables++;
                    }
                    Destroy(pItem.gameObject);
                    return;
                }
            }
            pItem.transform.parent = mInventory;
            pItem.pending = false;

        }

        pItem.transform.parent = mInventory;
        pItem.pending = pending;
    }

    /// <summary>
    /// Returns the direct child named "Gear", or null if there is none.
    /// </summary>
    public Transform GetInventoryChild()
    {
        return transform.Find("Gear");
    }

    /// <summary>
    /// Example: 28 points plus 5 gives 33, which is clamped to the maximum of 30.
    /// </summary>
    public void AddActionPoints(int pIncrease)
    {
        actionPoints += pIncrease;
        if (actionPoints > maxActionPoints)
        {
            actionPoints = maxActionPoints;
        }
    }


    /// <summary>
    /// Without insurance, each consumable drops its loseable portion and every pending item is
    /// destroyed; with insurance everything is secured instead and the insurance is spent.
    /// </summary>
    public void LosePendingItems()
    {
        Debug.Log("Player died in a dungeon. All pending items in inventory are destroyed! except he had an ensurance");
        if (!goblinEnsurance)
        {
            Item[] inventory = GetComponentsInChildren<Item>();
            foreach (Item it in inventory)
            {
                if (it is Consumable)
                {
                    Consumable cItem = (Consumable)it;
                    cItem.LosePendingConsumables();
                }
                if (it.pending)
                {
                    Destroy(it.gameObject);
                }
            }
        }
        else
        {
            SecurePendingItems();
            goblinEnsurance = false;
        }
    }

    /// <summary>
    /// Zeroes the loseable counts, clears every pending flag, then saves the items when
    /// manager.saver exists.
    /// </summary>
    public void SecurePendingItems()
    {
        Item[] inventory = GetComponentsInChildren<Item>();
        foreach (Item it in inventory)
        {
            if (it is Consumable)
            {
                Consumable cItem = (Consumable)it;
                cItem.mAmountofLoseableConsumables = 0;
            }
            if (it.pending)
            {
                it.pending = false;
            }
        }
        if (manager.saver != null) manager.saver.SavePlayerItems();
        Debug.Log("Player has left a dungeon alive and gets to keep all his loot!");
    }

    /// <summary>
    /// Counts items that would be lost on a death without insurance.
    /// </summary>
    public int GetNumPendingItems()
    {
        int retVal = 0;
        Item[] inventory = GetComponentsInChildren<Item>();
        foreach (Item it in inventory)
        {
            if (it.pending)
            {
                retVal++;
            }
        }

        return retVal;
    }

    /// <summary>
    /// Debug panel drawn only while showDebugGui is on; the gold button goes through mGold, so it
    /// uploads to the leaderboard, while the diamond button edits the field directly, and neither
    /// writes PlayerPrefs.
    /// </summary>
    void OnGUI()
    {
        if (GameManager.Instance().showDebugGui)
        {
            //Testing
            GUILayout.BeginArea(new Rect(Screen.width / 2, 10, Screen.width / 4, (Screen.height / 3.5f)));
            GUILayout.BeginVertical();
            GUILayout.BeginHorizontal("box");
            GUILayout.BeginVertical();
            GUILayout.Label("Gold: " + mGold);
            if (GUILayout.Button("+100"))
            {
                mGold += 100;
            }
            GUILayout.EndVertical();

            GUILayout.BeginVertical();
            GUILayout.Label("Diamonds:" + mDiamond);
            if (GUILayout.Button("+50"))
            {
                mDiamond += 50;
            }
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.EndArea();

            //Testing End
        }
    }
}
