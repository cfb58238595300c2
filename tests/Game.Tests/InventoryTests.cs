/*
 * Covers the inventory screen and the gear classes: equipping, drinking potions, selling and
 * throwing items, buying slots, saving across a restart, and naming and rating gear. UI tests
 * reach the city with ToCity, add items with Give, MakeGear and Potion, and reach the card row
 * through Cards, CardOf, Pick and Centred. The Equip, Sell, Drink and Throw buttons act on the
 * centred card, so Pick must come before each of those clicks. The last tests build Equipment,
 * Gear and Weapon objects directly, without booting the game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class InventoryTests : GameTest
{
	const string Inv = "Inventory(Clone)/";
	/// <summary>
	/// The UIGrid of item cards inside the inventory's scroll view.
	/// </summary>
	const string Row = Inv + "ScrollView/InventarShouter";

	static Player Hero { get { return GameManager.Instance().Player; } }

	/// <summary>
	/// From the start to the city: skip the tutorial, pick Mensch (the starter kit: StarterWeapon
	/// equipped, StrongCap, SmartCap, 200 gold, one diamond).
	/// </summary>
	static void ToCity()
	{
		Boot();
		Click("Tutorial/Step1/Skip");
		Click("PickRace(Clone)/Mensch");
	}

	static T Give<T>(T pItem) where T : Item
	{
		// Returns the item it was given, so tests keep a reference of the exact type.
		Hero.PutInInventory(pItem, false);
		return pItem;
	}

	/// <summary>
	/// A small potion as the market sells it (Shop/<name>): a quarter of the maximum, plus one.
	/// </summary>
	static Consumable Potion(string pName, int pAmount = 1)
	{
		// Instantiates the prefab from Resources under "Shop/". The stack size is set before the
		// item goes into the inventory.
		Consumable tPotion = ((GameObject)Object.Instantiate(Resources.Load("Shop/" + pName))).GetComponent<Consumable>();
		tPotion.mAmountofConsumables = pAmount;
		return Give(tPotion);
	}

	static List<InvShowcase> Cards()
	{
		List<InvShowcase> tCards = new List<InvShowcase>();
		// The grid's child order is the order shown on screen, and it includes the empty end
		// cards.
		foreach (Transform t in Driver.Find(Row).GetComponent<UIGrid>().GetChildList())
			tCards.Add(t.GetComponent<InvShowcase>());
		return tCards;
	}

	static InvShowcase CardOf(Item pItem)
	{
		// The object cast compares references and skips Unity's overloaded ==. List.Find returns
		// null when no card holds the item, as checked after a sale.
		return Cards().Find(c => (object)c.Item == pItem);
	}

	/// <summary>
	/// Taps the item's card, which centres the row on it, as the buttons act on the centred card.
	/// </summary>
	static void Pick(Item pItem)
	{
		// The click path is built from the card's object name, and the assertion confirms that the
		// tap centred the card.
		Click(Row + "/" + CardOf(pItem).name);
		Assert.Same(pItem, Centred().Item);
	}

	static InvShowcase Centred()
	{
		return Driver.Find(Row).GetComponent<UICenterOnChild>().centeredObject.GetComponent<InvShowcase>();
	}

	[Fact]
	public void EquippingEnduranceGearRaisesMaxHpAndUnequippingLowersIt()
	{
		ToCity();
		// A level 2 cap with Ausdauer; the comment below reads this attribute as endurance, so max
		// HP should rise by 5 * 2.
		Gear tCap = Give(MakeGear<Gear>(GuiList.ItemType.head, 2, GuiList.Attrib.Ausdauer));
		Click("MainMenu/Buttons/Inventory");
		int tMax = Hero.GetMaxHP();
		// Half HP, so the test can check that equipping keeps the share of HP.
		Hero.HPNow = tMax / 2;
		Assert.Equal(tMax.ToString(), Text(Inv + "Life/Max"));

		Pick(tCap);
		Click(Inv + "Equip");
		Assert.Same(tCap, Hero.equipment.HeadSlot);
		// The player's rule: five hit points per point of endurance plus 30; the share of HP is kept.
		Assert.Equal(5 * Hero.totalEndurance() + 30, Hero.GetMaxHP());
		Assert.Equal(tMax + 5 * 2, Hero.GetMaxHP());
		// tMax / 2 is integer division before the float. For a tMax of 80: HP 40, new max 90, and
		// 90 * 40 / 80 = 45.
		Assert.Equal(Mathf.RoundToInt((tMax + 10) * (float)(tMax / 2) / tMax), Hero.HPNow);
		Assert.Equal((tMax + 10).ToString(), Text(Inv + "Life/Max"));
		Assert.Same(tCap, Centred().Item);
		Assert.True(CardOf(tCap).mEquipped.gameObject.activeSelf);
		Assert.Equal("Kopf_Q0", Driver.Find(Inv + "Slots/Head/Item").GetComponent<UISprite>().spriteName);

		Click(Inv + "UnEquip");
		Assert.Null(Hero.equipment.HeadSlot);
		Assert.Equal(tMax, Hero.GetMaxHP());
		Assert.Equal(tMax.ToString(), Text(Inv + "Life/Max"));
		Assert.False(CardOf(tCap).mEquipped.gameObject.activeSelf);
		// With the slot empty, its sprite is disabled instead of being cleared.
		Assert.False(Driver.Find(Inv + "Slots/Head/Item").GetComponent<UISprite>().enabled);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheWeaponsDamageRangeShowsInDealDamage()
	{
		ToCity();
		Weapon tSword = Give(MakeGear<Weapon>(GuiList.ItemType.weapon, 1, GuiList.Attrib.Schaden));
		// The range is set before the weapon's first step, so it is kept rather than taken from
		// the level.
		tSword.minDamage = 10;
		tSword.maxDamage = 30;
		Click("MainMenu/Buttons/Inventory");
		Pick(tSword);
		Click(Inv + "Equip");
		Assert.Same(tSword, Hero.equipment.WeaponSlot);
		Click(Inv + "Back");
		Click("MainMenu/Buttons/Dungeon");
		Click("DungeonMenu(Clone)/Map/Go");
		Click("PreFight/Camera/Anchor/Prefight/StartCombat");

		// The starter skill: magic damage from intelligence.
		SkillMin tSkill = Object.Instantiate(Resources.Load("PlayerSkills/Elementargeschoss", typeof(SkillMin))) as SkillMin;
		// The bounds raise strength and intelligence by the weapon's 10 and 30; element 1 is the
		// part compared against DealDamage.
		int[] tLow = tSkill.GetSkillDamage(new[] { Hero.totalStrength() + 10, Hero.totalIntelligence() + 10 });
		int[] tHigh = tSkill.GetSkillDamage(new[] { Hero.totalStrength() + 30, Hero.totalIntelligence() + 30 });
		Assert.True(tLow[1] < tHigh[1]);
		int tMin = int.MaxValue, tMaxDamage = 0;
		// Thanks to the fixed seed 7 set in GameTest, these 100 rolls are deterministic and hit
		// both ends of the range.
		for (int i = 0; i < 100; i++)
		{
			int[] tDamage = Hero.DealDamage(tSkill);
			Assert.InRange(tDamage[1], tLow[1], tHigh[1]);
			tMin = System.Math.Min(tMin, tDamage[1]);
			tMaxDamage = System.Math.Max(tMaxDamage, tDamage[1]);
		}
		Assert.Equal(tLow[1], tMin);
		Assert.Equal(tHigh[1], tMaxDamage);

		// Without a weapon only the attributes count.
		Hero.UnEquipGear(tSword);
		// With no weapon equipped, DealDamage matches GetSkillDamage fed only the attributes.
		Assert.Equal(tSkill.GetSkillDamage(new[] { Hero.totalStrength(), Hero.totalIntelligence() })[1], Hero.DealDamage(tSkill)[1]);
	}

	[Fact]
	public void AHealingPotionHealsAndItsStackGoesDownButNotAtFullHp()
	{
		ToCity();
		Consumable tPotion = Potion("PotionHeal1", 2);
		Click("MainMenu/Buttons/Inventory");
		int tMax = Hero.GetMaxHP();
		Pick(tPotion);
		Assert.Equal("2", CardOf(tPotion).mItemAmount.text);

		Click(Inv + "Drink");
		// Drinking at full HP is refused, and the stack of 2 stays.
		Assert.Equal(2, tPotion.mAmountofConsumables);
		Assert.Equal(tMax, Hero.HPNow);

		Hero.HPNow = 10;
		Click(Inv + "Drink");
		// A quarter of the maximum, plus one.
		Assert.Equal(10 + (int)(tMax * 25 / 100f) + 1, Hero.HPNow);
		// Drinking also saves HP to the profile's prefs key.
		Assert.Equal(Hero.HPNow, PlayerPrefs.GetInt("Profile1PlayerHealth"));
		Assert.Equal(Hero.HPNow.ToString(), Text(Inv + "Life/Now"));
		Assert.Equal(1, tPotion.mAmountofConsumables);
		Assert.Same(tPotion, Centred().Item);
		Assert.Equal("1", CardOf(tPotion).mItemAmount.text);

		// Healing stops at the maximum, and the last of the stack takes its card along.
		Hero.HPNow = tMax - 1;
		Click(Inv + "Drink");
		Assert.Equal(tMax, Hero.HPNow);
		// Destroyed, so only Unity's == sees it as null. Three starter items remain, with three
		// filled cards.
		Assert.True(tPotion == null);
		Assert.Equal(3, Hero.ShowInventory().Length);
		Assert.Equal(3, Cards().FindAll(c => c.Item != null).Count);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SellingAnUnequippedItemPaysGoldStatsSellPrice()
	{
		ToCity();
		Consumable tPotion = Potion("PotionHeal1", 2);
		Click("MainMenu/Buttons/Inventory");
		GoldStats tStats = Manager.GetComponent<GoldStats>();
		// Array.Find returns the first head item in the gear list.
		Gear tCap = System.Array.Find(Hero.ShowGearInventory(), g => g.mItemType == GuiList.ItemType.head);
		int tGold = Hero.Gold;
		// The sell price is truncated to int, as on the card.
		int tPrice = (int)tStats.GetSellPrice(tCap.getGoldValue());
		Assert.True(tPrice > 0);
		Assert.Equal(tPrice.ToString(), CardOf(tCap).mGoldValue.text);

		Pick(tCap);
		Click(Inv + "Sell");
		// Unequipped items sell without the confirmation dialog.
		Assert.Null(Driver.Find(Inv + "SellIfEquipped"));
		Assert.Equal(tGold + tPrice, Hero.Gold);
		Assert.Equal(tGold + tPrice, PlayerPrefs.GetInt("Profile1PlayerGold"));
		Assert.DoesNotContain(tCap, Hero.ShowInventory());
		Assert.Null(CardOf(tCap));

		// A potion is sold one of its stack at a time.
		tGold = Hero.Gold;
		Pick(tPotion);
		Click(Inv + "Sell");
		// Selling from a stack of 2 removes one and pays one unit's price.
		Assert.Equal(1, tPotion.mAmountofConsumables);
		Assert.Equal(tGold + (int)tStats.GetSellPrice(tPotion.getGoldValue()), Hero.Gold);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SellingOrThrowingEquippedGearAsksFirstAndUnequipsOnYes()
	{
		ToCity();
		Click("MainMenu/Buttons/Inventory");
		Weapon tSword = Hero.equipment.WeaponSlot;
		int tGold = Hero.Gold;
		Pick(tSword);
		Click(Inv + "Sell");
		// Selling equipped gear opens a confirmation naming the item, with Sell on its Yes button.
		Assert.Equal("This item is equipped. Sell it anyway?", Text(Inv + "SellIfEquipped/Text"));
		Assert.Equal(tSword.getName(), Text(Inv + "SellIfEquipped/Name"));
		Assert.Equal("Sell", Text(Inv + "SellIfEquipped/Yes/Label"));

		Click(Inv + "SellIfEquipped/No");
		Assert.Null(Driver.Find(Inv + "SellIfEquipped"));
		Assert.Same(tSword, Hero.equipment.WeaponSlot);
		Assert.Equal(tGold, Hero.Gold);

		// Computed before the sale, since the sword is destroyed afterwards.
		int tPrice = (int)Manager.GetComponent<GoldStats>().GetSellPrice(tSword.getGoldValue());
		Click(Inv + "Sell");
		Click(Inv + "SellIfEquipped/Yes");
		Assert.Null(Hero.equipment.WeaponSlot);
		Assert.True(tSword == null);
		Assert.Equal(tGold + tPrice, Hero.Gold);

		// Throwing equipped gear asks too, and gives nothing.
		Gear tCap = System.Array.Find(Hero.ShowGearInventory(), g => g.mItemType == GuiList.ItemType.head);
		int tMax = Hero.GetMaxHP();
		Pick(tCap);
		Click(Inv + "Equip");
		Click(Inv + "Throw");
		// Throwing uses the same dialog, with Discard as the Yes label; the gold is unchanged.
		Assert.Equal("Discard", Text(Inv + "SellIfEquipped/Yes/Label"));
		Click(Inv + "SellIfEquipped/Yes");
		Assert.Null(Hero.equipment.HeadSlot);
		Assert.True(tCap == null);
		Assert.Equal(tGold + tPrice, Hero.Gold);
		// tMax was read before the cap was equipped, so max HP returns to it once the cap is gone.
		Assert.Equal(tMax, Hero.GetMaxHP());

		// An unequipped item is thrown away at once.
		Gear tOther = System.Array.Find(Hero.ShowGearInventory(), g => g.mItemType == GuiList.ItemType.head);
		Pick(tOther);
		Click(Inv + "Throw");
		Assert.Null(Driver.Find(Inv + "SellIfEquipped"));
		// The weapon and both caps are gone, leaving the inventory empty.
		Assert.Empty(Hero.ShowInventory());
		Assert.Equal(tGold + tPrice, Hero.Gold);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void MoreSlotsCostDiamondsAndTheRowShowsItsEnd()
	{
		ToCity();
		Click("MainMenu/Buttons/Inventory");
		int tPrice = (int)Manager.GetComponent<GoldStats>().mDiamondPriceInvSlot;
		// The starting single diamond is below the slot price, so the first click must fail.
		Assert.True(Hero.Diamond < tPrice);
		Assert.Equal(10, Cards().Count);

		Click(Inv + "MoreSlots");
		Assert.NotNull(Driver.Find(Inv + "NoDiamonds"));
		// Refused: slots and diamonds stay as they were.
		Assert.Equal(10, Hero.mMaxInvSlots);
		Assert.Equal(1, Hero.Diamond);
		Click(Inv + "NoDiamonds/Close");
		Assert.Null(Driver.Find(Inv + "NoDiamonds"));

		// Two more than the price, so two diamonds remain after buying five more slots.
		Hero.Diamond = tPrice + 2;
		Click(Inv + "MoreSlots");
		Assert.Null(Driver.Find(Inv + "NoDiamonds"));
		Assert.Equal(15, Hero.mMaxInvSlots);
		Assert.Equal(2, Hero.Diamond);
		Assert.Equal(2, PlayerPrefs.GetInt("Profile1PlayerDiamonds"));
		Assert.NotNull(Driver.Find(Row));
		List<InvShowcase> tCards = Cards();
		Assert.Equal(15, tCards.Count);
		// The rebuilt row centres on its last card, index 14, which is marked as the end;
		// FocusOnEnd is then false again.
		Assert.Same(tCards[14], Centred());
		Assert.True(tCards[14].mIsEnd);
		Assert.False(Manager.FocusOnEnd);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void EquippedGearComesBackAfterARestart()
	{
		ToCity();
		Gear tCap = Give(MakeGear<Gear>(GuiList.ItemType.head, 2, GuiList.Attrib.Ausdauer));
		Click("MainMenu/Buttons/Inventory");
		Pick(tCap);
		Click(Inv + "Equip");
		string tName = tCap.getName();
		int tMax = Hero.GetMaxHP();
		// Leaving the inventory saves the items and what is equipped.
		Click(Inv + "Back");

		// The player is loaded fresh from the prefs file; this is a new Player.
		Restart();
		Click("Profile1");
		Equipment tEquipment = Hero.equipment;
		Assert.Equal(tName, tEquipment.HeadSlot.getName());
		Assert.Equal(2, tEquipment.HeadSlot.mItemLevel);
		Assert.Equal(1, tEquipment.WeaponSlot.minDamage);
		Assert.Equal(3, tEquipment.WeaponSlot.maxDamage);
		// The three starter items plus the cap.
		Assert.Equal(4, Hero.ShowInventory().Length);
		Assert.Equal(tMax, Hero.GetMaxHP());
		Click("MainMenu/Buttons/Inventory");
		Assert.True(CardOf(tEquipment.HeadSlot).mEquipped.gameObject.activeSelf);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void EnergyAndManaPotionsAreRefusedOnlyWhileTheirOwnStatIsFull()
	{
		ToCity();
		Consumable tEnergy = Potion("PotionEnergy1");
		Consumable tMana = Potion("PotionMana1");
		Click("MainMenu/Buttons/Inventory");

		// Full action points refuse the energy potion even though HP is at 1, so the refusal
		// depends only on its own stat.
		Hero.actionPoints = Hero.maxActionPoints;
		Hero.HPNow = 1;
		Pick(tEnergy);
		Click(Inv + "Drink");
		Assert.Equal(1, tEnergy.mAmountofConsumables);
		Hero.actionPoints = 0;
		Click(Inv + "Drink");
		// A quarter of the maximum truncated, plus one. The single-item stack is then used up and
		// destroyed.
		Assert.Equal((int)(Hero.maxActionPoints * 25 / 100f) + 1, Hero.actionPoints);
		Assert.True(tEnergy == null);

		Hero.ManaNow = Hero.totalManaPoints();
		Pick(tMana);
		Click(Inv + "Drink");
		Assert.Equal(1, tMana.mAmountofConsumables);
		Hero.ManaNow = 0;
		Click(Inv + "Drink");
		Assert.Equal((int)(Hero.totalManaPoints() * 25 / 100f) + 1, Hero.ManaNow);
		// HP stays at 1, so the mana potion did not heal.
		Assert.Equal(1, Hero.HPNow);
		Assert.True(tMana == null);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheRowListsGearBySlotThenPotionsThenEmptySlotsAndFiltersBySlot()
	{
		ToCity();
		Potion("PotionHeal1");
		Gear tBoots = Give(MakeGear<Gear>(GuiList.ItemType.feet, 1, GuiList.Attrib.Ausdauer));
		Click("MainMenu/Buttons/Inventory");
		List<InvShowcase> tCards = Cards();
		Assert.Equal(10, tCards.Count);
		// Weapon, the two starter caps, the boots, then the potion. Five empty end cards with the
		// "Leer" sprite fill the row to 10.
		Assert.Equal(new[] { GuiList.ItemType.weapon, GuiList.ItemType.head, GuiList.ItemType.head, GuiList.ItemType.feet, GuiList.ItemType.potion },
			tCards.Take(5).Select(c => c.Item.mItemType));
		Assert.All(tCards.Skip(5), c => Assert.True(c.mIsEnd && c.Item == null && c.mIcon.spriteName == "Leer"));
		Assert.Same(tCards[0], Centred());

		// Tapping a slot filters the row to that slot and marks the slot active; tapping again
		// clears the filter, back to the five filled cards.
		Click(Inv + "Slots/Head");
		Assert.Equal("SlotAktiv", Driver.Find(Inv + "Slots/Head").GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { GuiList.ItemType.head, GuiList.ItemType.head }, Cards().Where(c => c.Item != null).Select(c => c.Item.mItemType));
		Click(Inv + "Slots/Head");
		Assert.Equal("Slot", Driver.Find(Inv + "Slots/Head").GetComponent<UISprite>().spriteName);
		Assert.Equal(5, Cards().Count(c => c.Item != null));

		// After a sale the focus stays where the sold card was, now on the card after it.
		Pick(tBoots);
		Click(Inv + "Sell");
		Assert.Equal(GuiList.ItemType.potion, Centred().Item.mItemType);
		Assert.Equal(3, Cards().IndexOf(Centred()));
	}

	static T MakeGear<T>(GuiList.ItemType pType, int pLevel, params GuiList.Attrib[] pAttribs) where T : Gear
	{
		// Attributes fill mAttrib1 to mAttrib4 in order; any beyond four are ignored and missing
		// ones are left unset. The "Item" name is replaced once getName runs.
		T tGear = new GameObject("Item").AddComponent<T>();
		tGear.mItemType = pType;
		tGear.mItemLevel = pLevel;
		if (pAttribs.Length > 0) tGear.mAttrib1 = pAttribs[0];
		if (pAttribs.Length > 1) tGear.mAttrib2 = pAttribs[1];
		if (pAttribs.Length > 2) tGear.mAttrib3 = pAttribs[2];
		if (pAttribs.Length > 3) tGear.mAttrib4 = pAttribs[3];
		return tGear;
	}

	[Fact]
	public void EquipmentSumsTheAttributesOfWhatIsEquippedSlotBySlot()
	{
		// Built on a bare GameObject, without booting the game.
		Equipment tEq = Make<Equipment>();
		Gear tCap = MakeGear<Gear>(GuiList.ItemType.head, 3, GuiList.Attrib.Ausdauer, GuiList.Attrib.Staerke);
		Gear tBoots = MakeGear<Gear>(GuiList.ItemType.feet, 2, GuiList.Attrib.Ausdauer);
		Weapon tSword = MakeGear<Weapon>(GuiList.ItemType.weapon, 1, GuiList.Attrib.Schaden, GuiList.Attrib.Ausdauer);
		tSword.minDamage = 3;
		tSword.maxDamage = 7;
		Pet tPet = MakeGear<Pet>(GuiList.ItemType.pet, 4, GuiList.Attrib.Initiative);

		tEq.EquipGear(tCap);
		tEq.EquipGear(tBoots);
		tEq.EquipGear(tSword);
		tEq.EquipGear(tPet);
		Assert.Same(tSword, tEq.WeaponSlot);
		// WeaponSlot and weaponSlot return the same sword.
		Assert.Same(tSword, tEq.weaponSlot);
		Assert.Same(tPet, tEq.PetSlot);
		// Each set attribute gives the item level; damage on a weapon gives min plus max.
		Assert.Equal(3 + 2 + 1, tEq.AttribAdjustment(GuiList.Attrib.Ausdauer));
		Assert.Equal(3, tEq.AttribAdjustment(GuiList.Attrib.Staerke));
		// Damage comes from the sword's 3 + 7; no equipped item sets Ruestung, so it adds 0.
		Assert.Equal(10, tEq.AttribAdjustment(GuiList.Attrib.Schaden));
		Assert.Equal(4, tEq.AttribAdjustment(GuiList.Attrib.Initiative));
		Assert.Equal(0, tEq.AttribAdjustment(GuiList.Attrib.Ruestung));

		// A second head item takes the slot of the first.
		Gear tHelm = MakeGear<Gear>(GuiList.ItemType.head, 5, GuiList.Attrib.Ruestung);
		tEq.EquipGear(tHelm);
		Assert.False(tEq.IsEquipped(tCap));
		Assert.True(tEq.IsEquipped(tHelm));
		Assert.Equal(5, tEq.AttribAdjustment(GuiList.Attrib.Ruestung));
		// The cap's 3 endurance left with it, leaving the boots' 2 and the sword's 1.
		Assert.Equal(2 + 1, tEq.AttribAdjustment(GuiList.Attrib.Ausdauer));

		// Clears the slot by item type; the other slots keep their gear.
		tEq.UnEquipSlot(GuiList.ItemType.weapon);
		Assert.Null(tEq.WeaponSlot);
		Assert.False(tEq.IsEquipped(tSword));
		Assert.Equal(0, tEq.AttribAdjustment(GuiList.Attrib.Schaden));
		Assert.True(tEq.IsEquipped(tBoots));
	}

	[Fact]
	public void AWeaponWithoutARangeTakesItFromItsLevel()
	{
		// Saved, looted and shop weapons carry only their level.
		Weapon tLoaded = MakeGear<Weapon>(GuiList.ItemType.weapon, 2);
		Weapon tSword = MakeGear<Weapon>(GuiList.ItemType.weapon, 1);
		tSword.minDamage = 2;
		tSword.maxDamage = 4;
		// One engine step lets each weapon set itself up. Level 2 without a range becomes 2 to 6,
		// and the sword keeps its 4.
		Driver.Step();
		Assert.Equal(2, tLoaded.minDamage);
		Assert.Equal(6, tLoaded.maxDamage);
		Assert.Equal(4, tSword.maxDamage);

		// A monster's weapon grows with the monster.
		tSword.SetDamageRange(6);
		// The range becomes the given value to three times it: 6 to 18.
		Assert.Equal(6, tSword.minDamage);
		Assert.Equal(18, tSword.maxDamage);
	}

	[Fact]
	public void GearIsNamedAndRatedByItsAttributes()
	{
		Gear tCap = MakeGear<Gear>(GuiList.ItemType.head, 1, GuiList.Attrib.Ausdauer);
		// In these cases the quality equals the number of set attributes: 1, 3, 4 and 0. getName
		// also renames the GameObject.
		Assert.Equal(1, tCap.GetQuality());
		Assert.Equal("Leather Cap of the Ox", tCap.getName());
		Assert.Equal("Leather Cap of the Ox", tCap.gameObject.name);

		// Two set attributes or more make a head item a helm; strength, intelligence and
		// endurance together are the dragon.
		Gear tHelm = MakeGear<Gear>(GuiList.ItemType.head, 1, GuiList.Attrib.Staerke, GuiList.Attrib.Intelligenz, GuiList.Attrib.Ausdauer);
		Assert.Equal(3, tHelm.GetQuality());
		Assert.Equal("Dwarven Helm of the Dragon", tHelm.getName());

		Weapon tSword = MakeGear<Weapon>(GuiList.ItemType.weapon, 1, GuiList.Attrib.Schaden, GuiList.Attrib.Staerke);
		Assert.Equal("Silver Sword of the Lion", tSword.getName());

		// Attributes outside the three named ones give no postfix; an empty item no prefix.
		Gear tBoots = MakeGear<Gear>(GuiList.ItemType.feet, 1, GuiList.Attrib.Ruestung, GuiList.Attrib.Resistenz, GuiList.Attrib.Initiative, GuiList.Attrib.Schaden);
		Assert.Equal(4, tBoots.GetQuality());
		// Four attributes give the Mithril prefix; none of them is strength, intelligence or
		// endurance, so there is no postfix.
		Assert.Equal("Mithril Boots", tBoots.getName());
		Gear tPlain = MakeGear<Gear>(GuiList.ItemType.hands, 1);
		Assert.Equal(0, tPlain.GetQuality());
		Assert.Equal("Gloves", tPlain.getName());
	}
}
