using UnityEngine;

/// <summary>
/// The loot screen; the Item of mShowcase is the loot. A won fight first grants its XP, a special
/// encounter (AfterSpecial) only the loot.
/// </summary>
public class LootManager : MonoBehaviour
{
	public InvShowcase mShowcase;
	// Rolled 1 to 100: gold, then diamonds, then gear; the rest is a potion.
	public int mGoldChance = 50;
	public int mDiamondChance = 5;
	public int mGearChance = 30;
	// Quality 1 to 4 of a gear item, rolled the same way.
	public int[] mQualityChances = { 50, 30, 15, 5 };
	// The encounter whose loot is shown, so showing the screen again grants nothing twice.
	private Encounter mLootedEncounter;

	void OnEnable()
	{
		GameManager tManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		if (tManager.encounter == mLootedEncounter)
			return;
		mLootedEncounter = tManager.encounter;

		if (transform.root.GetComponent<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle)
		{
			// AnimatedXP fills the bar from this old value up to the new one.
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerOldXp", tManager.Player.PlayerXP);
			tManager.Player.GetExperience(tManager.encounter.fighterTwo.XpForVictory());
		}
		mShowcase.SetItem(RollLoot(tManager.dungeon.GetDungeonLevel(), tManager.Player.level));
	}

	private Item RollLoot(int pDungeonLevel, int pPlayerLevel)
	{
		int tRoll = Random.Range(1, 101);
		Item tLoot;
		if (tRoll <= mGoldChance + mDiamondChance)
		{
			// Gold is worth GoldStats.LootGold of the dungeon level, a diamond one diamond.
			tLoot = new GameObject("Loot").AddComponent<Item>();
			tLoot.mItemType = GuiList.ItemType.none;
			tLoot.mDiamond = tRoll > mGoldChance;
			tLoot.mItemLevel = pDungeonLevel;
		}
		else if (tRoll <= mGoldChance + mDiamondChance + mGearChance)
		{
			tLoot = MakeGear((GuiList.ItemType)Random.Range((int)GuiList.ItemType.weapon, (int)GuiList.ItemType.pet), RollQuality(), pPlayerLevel);
		}
		else
		{
			tLoot = MakePotion(pDungeonLevel);
		}
		Debug.Log("Loot: " + tLoot.mItemType + " level " + tLoot.mItemLevel + (tLoot.mDiamond ? " (diamond)" : ""));
		return tLoot;
	}

	private int RollQuality()
	{
		int tRoll = Random.Range(1, 101);
		int tQuality = 1;
		for (int i = 0; i < mQualityChances.Length - 1 && tRoll > mQualityChances[i]; i++)
		{
			tRoll -= mQualityChances[i];
			tQuality++;
		}
		return tQuality;
	}

	/// <summary>
	/// Gear as the shop makes it: pQuality different attributes (a weapon's first is damage), sorted
	/// by their order in GuiList.Attrib from the highest, at about half the player's level.
	/// </summary>
	private Gear MakeGear(GuiList.ItemType pItemType, int pQuality, int pPlayerLevel)
	{
		GameObject tObject = new GameObject("Loot");
		Gear tGear = pItemType == GuiList.ItemType.weapon ? tObject.AddComponent<Weapon>() : tObject.AddComponent<Gear>();
		tGear.mItemType = pItemType;
		int[] tAttribs = new int[4];
		for (int i = 0; i < pQuality; i++)
		{
			do
				tAttribs[i] = Random.Range((int)GuiList.Attrib.Staerke, (int)GuiList.Attrib.Schaden);
			while (System.Array.IndexOf(tAttribs, tAttribs[i]) < i);
		}
		if (pItemType == GuiList.ItemType.weapon)
			tAttribs[0] = (int)GuiList.Attrib.Schaden;
		System.Array.Sort(tAttribs);
		System.Array.Reverse(tAttribs);
		tGear.mAttrib1 = (GuiList.Attrib)tAttribs[0];
		tGear.mAttrib2 = (GuiList.Attrib)tAttribs[1];
		tGear.mAttrib3 = (GuiList.Attrib)tAttribs[2];
		tGear.mAttrib4 = (GuiList.Attrib)tAttribs[3];
		tGear.mItemLevel = System.Math.Max(1, (pPlayerLevel - 3 + Random.Range(0, 6)) / 2);
		return tGear;
	}

	/// <summary>
	/// A healing, mana or energy potion; its size grows with the dungeon level (up to 10, 30, beyond).
	/// </summary>
	private Consumable MakePotion(int pDungeonLevel)
	{
		Consumable tPotion = new GameObject("Loot").AddComponent<Consumable>();
		tPotion.mItemType = GuiList.ItemType.potion;
		int tSize = pDungeonLevel <= 10 ? 0 : pDungeonLevel <= 30 ? 1 : 2;
		switch (Random.Range(0, 3))
		{
			case 0:
				tPotion.mKindOfPotion = GUILoca.GuiContent.PotionHeal1 + tSize;
				tPotion.mUseEffect = Consumable.UseEffect.plusHP;
				break;
			case 1:
				tPotion.mKindOfPotion = GUILoca.GuiContent.PotionMana1 + tSize;
				tPotion.mUseEffect = Consumable.UseEffect.plusMana;
				break;
			default:
				tPotion.mKindOfPotion = GUILoca.GuiContent.PotionEnergy1 + tSize;
				tPotion.mUseEffect = Consumable.UseEffect.plusAP;
				break;
		}
		tPotion.mAmountInPercent = 25 * (tSize + 1);
		tPotion.mItemLevel = pDungeonLevel;
		return tPotion;
	}
}
