/*
 * Drives the city shop and the dungeon merchant through the UI and checks prices, stock rolls,
 * refusals, filters, selling and ShopOrganizer's random helpers. Buttons are clicked by hierarchy
 * path, and the centred card of the ShopShouter row is read. Every test first opens a fresh Elf
 * profile in the city, and the asserts take that profile to hold 200 gold, 1 diamond and three
 * inventory items. The helpers look objects up again on each access because purchases and filters
 * change the row's children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Path prefix of the spawned shop; the button and card paths below are built from it.
	/// </summary>
	const string Shop = "Shop(Clone)/";

	static Player Hero { get { return Manager.Player; } }
	/// <summary>
	/// Looked up again on each access, so reads made after a rebuild see the current row.
	/// </summary>
	static ShopOrganizer Organizer { get { return Driver.Find(Shop + "Scroll/ShopShouter").GetComponent<ShopOrganizer>(); } }
	static GameObject Centred { get { return Organizer.GetComponent<UICenterOnChild>().centeredObject; } }

	static void OpenShop()
	{
		NewGameInCity("Elf");
		Click("MainMenu/Buttons/Shop");
	}

	// Steps the row back to its first card with the arrows, then on until the centred card fits.
	static GameObject CentreOn(Func<GameObject, bool> pFits)
	{
		// Each loop stops after 20 clicks, so a missing card ends in the assert below rather than
		// looping on. The row is first walked back to child 0 so that the search starts from the
		// front.
		for (int i = 0; i < 20 && Centred != Organizer.transform.GetChild(0).gameObject; i++)
			Click(Shop + "Prev");
		for (int i = 0; i < 20 && !pFits(Centred); i++)
			Click(Shop + "Next");
		Assert.True(pFits(Centred), "no such card in the shop row");
		return Centred;
	}

	/// <summary>
	/// A card for gear sold for gold: a ShopShowcase that is not a diamond offer and holds a Gear.
	/// </summary>
	static bool GoldGear(GameObject pCard)
	{
		ShopShowcase tCard = pCard.GetComponent<ShopShowcase>();
		return tCard != null && !tCard.mDiamond && tCard.Item is Gear;
	}

	static bool Active(string pPath)
	{
		GameObject tGo = Driver.Find(pPath);
		return tGo != null && tGo.activeInHierarchy;
	}

	/// <summary>
	/// Copies the row's components into a List so FindAll and TrueForAll can filter them.
	/// </summary>
	static List<T> Cards<T>() where T : Component
	{
		return new List<T>(Organizer.GetComponentsInChildren<T>());
	}

	[Fact]
	public void FirstVisitRollsTheStockOncePerFlagAndShowsTheMarketDialog()
	{
		NewGameInCity("Elf");
		// A new game leaves the new-stock flag at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1NewShopItems"));
		// The city's own dialog is closed first, so the market's shows at once.
		Manager.cityDialog.gameObject.SetActive(false);
		Driver.Advance(0.1f);
		Click("MainMenu/Buttons/Shop");
		// Opening the shop while the flag is set rolls 7 gear and clears the flag to 0.
		Gear[] tStock = Organizer.mItems;
		Assert.Equal(7, tStock.Length);
		Assert.Equal(0, PlayerPrefs.GetInt("Profile1NewShopItems"));
		Assert.True(Manager.marketDialog.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1DialogMarket"));
		// 7 gear, the insurance, 2 skills, 3 potions, the gold pack and 3 diamond packs.
		Assert.Equal(17, Organizer.transform.childCount);
		// Five of the seven gear are gold cards, which leaves two as diamond cards.
		Assert.Equal(5, Cards<ShopShowcase>().FindAll(c => c.Item is Gear && !c.mDiamond).Count);

		Click(Shop + "Back");
		Assert.True(Manager.CheckForMainMenu());
		Click("MainMenu/Buttons/Shop");
		// With the flag at 0, reopening shows the very same array, not a new roll.
		Assert.Same(tStock, Organizer.mItems);

		PlayerPrefs.SetInt("Profile1NewShopItems", 1);
		Click(Shop + "Back");
		Click("MainMenu/Buttons/Shop");
		// Setting the flag back to 1 makes the next open roll a new array.
		Assert.NotSame(tStock, Organizer.mItems);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void BuyingAGoldItemTakesItsPriceAndPutsItInTheInventory()
	{
		OpenShop();
		ShopShowcase tCard = CentreOn(GoldGear).GetComponent<ShopShowcase>();
		Item tItem = tCard.Item;
		int tPrice = tItem.getGoldValue();
		Assert.Equal(tPrice.ToString(), tCard.mPrice.text);
		// The price fits inside the 200 starting gold, so the purchase goes through.
		Assert.True(tPrice > 0 && tPrice < 200);

		Click(Shop + "BuyItem");
		Assert.Equal(200 - tPrice, Hero.Gold);
		Assert.Same(Hero.mInventory, tItem.transform.parent);
		Assert.DoesNotContain(tItem, Organizer.mItems);
		// The bought card leaves the row, so 17 cards become 16.
		Assert.Equal(16, Organizer.transform.childCount);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ADiamondItemTakesDiamondsAndTheShortagesOpenTheirWindows()
	{
		OpenShop();
		ShopShowcase tPotion = CentreOn(c => c.GetComponent<ShopShowcase>() != null && c.GetComponent<ShopShowcase>().Item is Consumable).GetComponent<ShopShowcase>();
		Assert.True(tPotion.mDiamond);
		// The potion costs 1 diamond, the profile's only one; gold stays at 200.
		Assert.Equal("1", tPotion.mPrice.text);
		Click(Shop + "BuyItem");
		Assert.Equal(0, Hero.Diamond);
		Assert.Equal(200, Hero.Gold);
		Consumable tBought = Hero.mInventory.GetComponentInChildren<Consumable>();
		Assert.Equal(((Consumable)tPotion.Item).mKindOfPotion, tBought.mKindOfPotion);

		// Diamond gear costs its gold value in diamonds, rounded up.
		ShopShowcase tGear = CentreOn(c => c.GetComponent<ShopShowcase>() != null && c.GetComponent<ShopShowcase>().mDiamond && c.GetComponent<ShopShowcase>().Item is Gear).GetComponent<ShopShowcase>();
		// For example, a gold value of 85 gives (85 + 39) / 40 = 3 diamonds, and 80 gives 119 / 40
		// = 2.
		Assert.Equal(((tGear.Item.getGoldValue() + 39) / 40).ToString(), tGear.mPrice.text);
		Click(Shop + "BuyItem");
		// With 0 diamonds left, the purchase is refused, NoDiamonds opens and the count stays 0.
		Assert.True(Active(Shop + "NoDiamonds"));
		Assert.Equal(0, Hero.Diamond);
		Click(Shop + "NoDiamonds/Ok");
		// 99 diamonds are set so that the same card now sells.
		Hero.Diamond = 99;
		Click(Shop + "BuyItem");
		Assert.Same(Hero.mInventory, tGear.Item.transform.parent);
		Hero.Diamond = 0;

		CentreOn(GoldGear);
		// Too little gold opens NoGold and leaves the 5 gold untouched.
		Hero.Gold = 5;
		Click(Shop + "BuyItem");
		Assert.True(Active(Shop + "NoGold"));
		Assert.Equal(5, Hero.Gold);

		Hero.Gold = 200;
		// Capping the slots at the current item count leaves no free slot, so even with enough
		// gold the purchase opens NoInventory.
		Hero.mMaxInvSlots = Hero.ShowInventory().Length;
		Click(Shop + "BuyItem");
		Assert.True(Active(Shop + "NoInventory"));
		Assert.Equal(200, Hero.Gold);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheInsuranceIsBoughtOnceAndItsCardGoes()
	{
		OpenShop();
		CentreOn(GoldGear);
		Click(Shop + "BuyItem");
		int tGold = Hero.Gold;
		int tCards = Organizer.transform.childCount;
		// Before the insurance is bought, the row holds exactly one insurance card.
		Assert.Single(Cards<Showcase>().FindAll(c => c.mIsEnsurance));

		Click(Shop + "BuyInsurance");
		Assert.True(Hero.goblinEnsurance);
		// The insurance costs 50 gold and records one use in the profile's prefs.
		Assert.Equal(tGold - 50, Hero.Gold);
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1EnsuranceUse"));
		// The row is rebuilt in full after a purchase, less the insurance card.
		Assert.Equal(tCards - 1, Organizer.transform.childCount);
		Assert.Empty(Cards<Showcase>().FindAll(c => c.mIsEnsurance));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheInsuranceNeedsItsGold()
	{
		OpenShop();
		// 49 is one gold short of the 50 the insurance costs.
		Hero.Gold = 49;
		Click(Shop + "BuyInsurance");
		Assert.False(Hero.goblinEnsurance);
		Assert.True(Active(Shop + "NoGold"));
		Assert.Single(Cards<Showcase>().FindAll(c => c.mIsEnsurance));
	}

	[Fact]
	public void TheStandardSkillIsBoughtForGoldIntoTheSkills()
	{
		OpenShop();
		int tSkills = Hero.ShowSkillInventory().Length;
		// The skill is read from the card before buying, since afterwards it hangs under the
		// player's skills.
		SkillMin tSkill = CentreOn(c => c.GetComponent<ShowcaseSkill>() != null && c.GetComponent<ShowcaseSkill>().MSkill.mSkillName == "Elementargeschoss").GetComponent<ShowcaseSkill>().MSkill;

		Click(Shop + "BuySkill");
		// The standard skill costs 100 of the 200 gold.
		Assert.Equal(100, Hero.Gold);
		Assert.Same(Hero.mSkills, tSkill.transform.parent);
		Assert.Same(Hero, tSkill.SkillsOwner);
		Assert.Equal(tSkills + 1, Hero.ShowSkillInventory().Length);
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1TimesSkillBought"));
		// The row offers the standard skill again and a second-level skill for diamonds.
		List<ShowcaseSkill> tOffers = Cards<ShowcaseSkill>();
		Assert.Equal(2, tOffers.Count);
		// The second offer may be any one of three second-level skills.
		Assert.Contains(tOffers[1].MSkill.mSkillName, new[] { "Flammenhieb", "Erdschild", "Blitzangriff" });
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheSkillCardsShowWhatBuyingTakes()
	{
		OpenShop();
		// 5 diamonds are set up front so that the diamond skill later in the test can be paid.
		Hero.Diamond = 5;
		ShowcaseSkill tCard = CentreOn(c => c.GetComponent<ShowcaseSkill>() != null && c.GetComponent<ShowcaseSkill>().MSkill.mSkillName == "Elementargeschoss").GetComponent<ShowcaseSkill>();
		Assert.Equal("100", tCard.mGoldValue.text);
		Assert.Equal("Gold", tCard.mGold.spriteName);
		Click(Shop + "BuySkill");
		Assert.Equal(100, Hero.Gold);

		tCard = CentreOn(c => c.GetComponent<ShowcaseSkill>() != null && c.GetComponent<ShowcaseSkill>().MSkill.mSkillName != "Elementargeschoss").GetComponent<ShowcaseSkill>();
		// The second skill costs 5 diamonds and shows the diamond sprite; buying it takes all 5
		// and leaves gold at 100.
		Assert.Equal("5", tCard.mGoldValue.text);
		Assert.Equal("Diamant", tCard.mGold.spriteName);
		Click(Shop + "BuySkill");
		Assert.Equal(0, Hero.Diamond);
		Assert.Equal(100, Hero.Gold);
	}

	[Fact]
	public void SkillPurchasesAreRefusedWithoutDiamondsOrAFreeSlot()
	{
		OpenShop();
		SkillMin tSecond = CentreOn(c => c.GetComponent<ShowcaseSkill>() != null && c.GetComponent<ShowcaseSkill>().MSkill.mSkillName != "Elementargeschoss").GetComponent<ShowcaseSkill>().MSkill;
		Click(Shop + "BuySkill");
		Assert.True(Active(Shop + "NoDiamonds"));
		// The profile's single diamond is below the price, so nothing is taken and the skill stays
		// outside the player's skills.
		Assert.Equal(1, Hero.Diamond);
		Assert.NotSame(Hero.mSkills, tSecond.transform.parent);
		Click(Shop + "NoDiamonds/Ok");

		Hero.Diamond = 5;
		// With no free skill slot, 5 diamonds no longer help: the purchase fails on NoSkillSlot
		// and the diamonds are kept.
		Hero.mMaxSkillSlots = Hero.ShowSkillInventory().Length;
		Click(Shop + "BuySkill");
		Assert.True(Active(Shop + "NoSkillSlot"));
		Assert.Equal(5, Hero.Diamond);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheDiamondShopOpensFromTheShopAndGoesBackToIt()
	{
		OpenShop();
		Click(Shop + "MoreDiamonds");
		Assert.True(Active("DiamondShop(Clone)"));
		Assert.False(Active("Shop(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1DialogDiamond"));

		Click("DiamondShop(Clone)/Scroll/Pack2/Buy");
		// Pack2 adds 50 to the profile's 1 diamond.
		Assert.Equal(51, Hero.Diamond);
		Click("DiamondShop(Clone)/Back");
		Assert.True(Active("Shop(Clone)"));
		Assert.False(Active("DiamondShop(Clone)"));

		// The shop's own way back still leads to the city.
		Click(Shop + "Back");
		Assert.True(Manager.CheckForMainMenu());
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheMerchantInADungeonSellsAndReturnsToTheEncounter()
	{
		NewGameInCity("Elf");
		Click("MainMenu/Buttons/Dungeon");
		Click("DungeonMenu(Clone)/Map/Go");
		Encounter tEncounter = Manager.encounter;
		// The flag is zeroed first, so the later 1 can only come from leaving the merchant.
		PlayerPrefs.SetInt("Profile1NewShopItems", 0);
		// What a won fight's merchant roll does.
		Manager.DoMerchant();
		Driver.Advance(0.5f);
		Assert.True(Active("Merchant(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("Profile1NewShopItems"));
		ShopOrganizer tMerchant = Driver.Find("Merchant(Clone)/Scroll/ShopShouter").GetComponent<ShopOrganizer>();
		Gear[] tStock = tMerchant.mItems;
		Assert.Equal(7, tStock.Length);

		GameObject tCard = null;
		// The assignment inside the condition keeps the last centred card; up to 10 Next clicks
		// look for gold gear.
		for (int i = 0; i < 10 && !GoldGear(tCard = tMerchant.GetComponent<UICenterOnChild>().centeredObject); i++)
			Click("Merchant(Clone)/Next");
		Item tItem = tCard.GetComponent<ShopShowcase>().Item;
		int tGold = Hero.Gold;
		Click("Merchant(Clone)/BuyItem");
		Assert.Equal(tGold - tItem.getGoldValue(), Hero.Gold);
		Assert.Same(Hero.mInventory, tItem.transform.parent);
		// The merchant keeps the same stock array after a sale.
		Assert.Same(tStock, tMerchant.mItems);

		Click("Merchant(Clone)/Resume");
		Assert.False(Active("Merchant(Clone)"));
		Assert.True(Active("PreFight"));
		// Resume returns to the same encounter's PreFight screen, clears merchantActive and sets
		// the new-stock flag to 1.
		Assert.Same(tEncounter, Manager.encounter);
		Assert.False(Manager.merchantActive);
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1NewShopItems"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void FiltersShowOneSlotAndAnEmptyFilterResetsTheRow()
	{
		OpenShop();
		Click(Shop + "Filter/Potion");
		// The potion filter leaves the three potion cards and centres the first of them.
		Assert.Equal(3, Organizer.transform.childCount);
		Assert.True(Cards<ShopShowcase>().TrueForAll(c => c.Item is Consumable));
		Assert.Same(Organizer.transform.GetChild(0).gameObject, Centred);

		// Clicking the active filter again clears it and brings back all 17 cards.
		Click(Shop + "Filter/Potion");
		Assert.Equal(17, Organizer.transform.childCount);

		Click(Shop + "Filter/Pet");
		// The pet slot has no cards, so the row is empty and nothing is centred.
		Assert.Equal(0, Organizer.transform.childCount);
		Assert.Null(Centred);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SellingBuysThePlayersItemBack()
	{
		OpenShop();
		Transform tRow = Driver.Find(Shop + "SellScroll/SellShouter").transform;
		// Card2 is the third card of the sell row; its price comes from GoldStats.GetSellPrice
		// applied to the item's gold value.
		InvShowcase tCard = tRow.GetChild(2).GetComponent<InvShowcase>();
		Item tItem = tCard.Item;
		int tPrice = (int)Manager.GetComponent<GoldStats>().GetSellPrice(tItem.getGoldValue());
		Assert.True(tPrice > 0);
		Click(Shop + "SellScroll/SellShouter/Card2");
		Click(Shop + "Sell");
		Assert.Equal(200 + tPrice, Hero.Gold);
		// Unity's overloaded == reports the sold, destroyed item as null.
		Assert.True(tItem == null);
		// The three starting items drop to two.
		Assert.Equal(2, Hero.ShowInventory().Length);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void CreateItemTypeTurnsTheSlotsAround()
	{
		OpenShop();
		var tCounts = new Dictionary<GuiList.ItemType, int>();
		GuiList.ItemType tLast = GuiList.ItemType.none;
		int tRepeats = 0;
		// 700 draws over 7 slots average 100 each; the range of 80 to 120 allows for chance, and
		// pet must never come up.
		for (int i = 0; i < 700; i++)
		{
			GuiList.ItemType tType = Organizer.CreateItemType();
			tCounts[tType] = (tCounts.ContainsKey(tType) ? tCounts[tType] : 0) + 1;
			tRepeats += tType == tLast ? 1 : 0;
			tLast = tType;
		}
		Assert.Equal(7, tCounts.Count);
		Assert.DoesNotContain(GuiList.ItemType.pet, tCounts.Keys);
		foreach (int tCount in tCounts.Values)
			Assert.InRange(tCount, 80, 120);
		// The winner's weight drops to 0, so a slot seldom wins twice in a row.
		Assert.InRange(tRepeats, 0, 20);
	}

	[Fact]
	public void CreateNewShopItemGivesAsManyDistinctAttributesAsItsQuality()
	{
		OpenShop();
		// Twelve pairs of type and quality, with ten items each.
		foreach (GuiList.ItemType tType in new[] { GuiList.ItemType.weapon, GuiList.ItemType.head, GuiList.ItemType.feet })
			for (int tQuality = 1; tQuality <= 4; tQuality++)
				for (int n = 0; n < 10; n++)
				{
					Gear tGear = Organizer.CreateNewShopItem(tType, tQuality);
					Assert.Equal(tType, tGear.mItemType);
					Assert.Equal(tType == GuiList.ItemType.weapon, tGear is Weapon);
					Assert.Same(Organizer.mShopInventory, tGear.transform.parent);
					Assert.Equal(tQuality, tGear.GetQuality());
					GuiList.Attrib[] tAttribs = { tGear.mAttrib1, tGear.mAttrib2, tGear.mAttrib3, tGear.mAttrib4 };
					for (int i = 1; i < 4; i++)
						Assert.True(tAttribs[i] < tAttribs[i - 1] || tAttribs[i] == GuiList.Attrib.none, "attributes not sorted and distinct");
					// Weapons, and only weapons, carry Schaden as their first attribute.
					Assert.Equal(tType == GuiList.ItemType.weapon, tGear.mAttrib1 == GuiList.Attrib.Schaden);
				}
	}

	[Fact]
	public void CalculateItemlevelFollowsThePlayersLevel()
	{
		OpenShop();
		var tLevels = new HashSet<int>();
		Hero.level = 10;
		for (int i = 0; i < 200; i++)
			tLevels.Add(Organizer.CalculateItemlevel());
		// At level 10, the 200 draws must hit exactly the levels 3 to 6, no more and no fewer.
		Assert.Equal(new HashSet<int> { 3, 4, 5, 6 }, tLevels);

		Hero.level = 1;
		// At level 1 the result is always 1.
		for (int i = 0; i < 50; i++)
			Assert.Equal(1, Organizer.CalculateItemlevel());
	}

	[Fact]
	public void TheGoldItemsOfAStockAreNeverAlike()
	{
		OpenShop();
		for (int tRoll = 0; tRoll < 30; tRoll++)
		{
			Organizer.CreateNewShopItems();
			Gear[] tItems = Organizer.mItems;
			Assert.Equal(7, tItems.Length);
			// Only indexes 0 to 4 are compared pairwise, and no two of them may share type, level
			// and quality.
			for (int i = 0; i < 5; i++)
				for (int z = 0; z < i; z++)
					Assert.False(tItems[z].mItemType == tItems[i].mItemType && tItems[z].mItemLevel == tItems[i].mItemLevel && tItems[z].GetQuality() == tItems[i].GetQuality(), "two gold items alike");
		}
	}
}
