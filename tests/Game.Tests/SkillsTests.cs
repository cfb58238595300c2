/*
 * Drives the skills screen of a new Elf profile by button paths. It checks what the Equip and
 * Learn buttons offer and how equipping fills SkillSet. It also covers how upgrades, evolutions
 * and extra slots spend adventure points and diamonds, what survives a restart, and when the
 * attribute tooltip appears and goes. One test follows an equipped skill into a fight, and another
 * checks that sdFX plays its clip on a second AudioSource.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SkillsTests : GameTest
{
	/// <summary>
	/// Read through GameManager.Instance() on each access, so it follows the player after a
	/// restart.
	/// </summary>
	static Player Hero { get { return GameManager.Instance().Player; } }

	/// <summary>
	/// Fails the test with the path when nothing is found, unlike Driver.Find.
	/// </summary>
	static GameObject Find(string path)
	{
		GameObject go = Driver.Find(path);
		Assert.True(go != null, "no object at " + path);
		return go;
	}

	// What a button offers: its label, or "" while it is switched off.
	static string Offer(string path)
	{
		GameObject go = Find(path);
		return go.GetComponent<UIButton>().isEnabled ? go.GetComponentInChildren<UILabel>().text : "";
	}

	/// <summary>
	/// Matches on mAnimation and gives null when the player has no such skill.
	/// </summary>
	static SkillMin Skill(string pAnimation)
	{
		return Array.Find(Hero.ShowSkillInventory(), s => s.mAnimation == pAnimation);
	}

	// A new profile (tutorial skipped: level 3 Elementargeschoss, 20 adventure points, 1 diamond) on the skills screen.
	void OpenSkills()
	{
		NewGameInCity("Elf");
		Click("MainMenu/Buttons/Skills");
	}

	[Fact]
	public void EquippingIntoSlotTwoAndUnequippingEmptiesIt()
	{
		OpenSkills();
		SkillMin tSkill = Skill("Elementargeschoss");
		Assert.Equal("", Offer("Skills/Equip"));
		Click("Skills/Slots/Slot2");
		Assert.Equal("Equip", Offer("Skills/Equip"));
		Click("Skills/Equip");
		// Slot2 is index 1 of SkillSet.
		Assert.Same(tSkill, Hero.SkillSet[1]);
		Assert.Equal("Elementargeschoss", Find("Skills/Slots/Slot2").GetComponent<UISprite>().spriteName);
		// The grid card gets an Equipped marker while its skill sits in a slot; unequipping
		// removes that marker object.
		Assert.True(Find("Skills/ScrollView/Grid/Elementargeschoss/Equipped").activeSelf);
		Assert.Equal("Unequip", Offer("Skills/Equip"));

		Click("Skills/Equip");
		Assert.Null(Hero.SkillSet[1]);
		Assert.Equal("", Find("Skills/Slots/Slot2").GetComponent<UISprite>().spriteName);
		Assert.Null(Driver.Find("Skills/ScrollView/Grid/Elementargeschoss/Equipped"));
		Assert.Equal("Equip", Offer("Skills/Equip"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheNextFightUsesTheSkillOfSlotTwoInTurnTwo()
	{
		OpenSkills();
		Click("Skills/Slots/Slot2");
		Click("Skills/Equip");
		Click("Skills/Back");
		// Into Wald, at the pre-fight screen of its first monster.
		GameManager tManager = GameManager.Instance();
		Click("MainMenu/Buttons/Dungeon");
		Click("Wood");
		Click("Go");
		int tMana = Hero.ManaNow;
		Combat tCombat = tManager.encounter.GetComponent<Combat>();
		tCombat.CompleteTheSet();
		// CompleteTheSet and a null StartCombat start the fight, and two steps run before the
		// first checks.
		tManager.StartCombat(null);
		Driver.Step(2);
		CombatRound tRound = tCombat.GetCombatRound();
		// Turns count from 0; SkillSet[0] holds the auto hit during the fight, so slot two's skill
		// is at index 1.
		Assert.Equal(0, tRound.GetTurn());
		Assert.Same(Hero.autoHit, Hero.SkillSet[0]);
		Assert.Equal(GUILoca.Text(Hero.autoHit.mSkillName), Text("CombatHUD(Clone)/Player/Skill"));
		// The auto hit of turn 1 costs no mana; Elementargeschoss in turn 2 costs its 10.
		for (int i = 0; i < 600 && tRound.GetTurn() < 1; i++)
		{
			// Mana must not fall while turn 0 runs; the loop stops after at most 600 frames.
			Assert.Equal(tMana, Hero.ManaNow);
			Driver.Step();
		}
		// Turn index 1 is shown as Turn 2/6.
		Assert.Equal("Turn 2/6", Text("CombatHUD(Clone)/Turn"));
		Assert.Equal("Elementargeschoss", Text("CombatHUD(Clone)/Player/Skill"));
		Assert.Equal(tMana - 10, Hero.ManaNow);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void UpgradeToLevelFourOffersEvolutionsAndOneIsLearnedForItsPrice()
	{
		OpenSkills();
		SkillMin tSkill = Skill("Elementargeschoss");
		// mSkillXp holds the skill's level, 3 here; the upgrade to 4 costs 10 of the 20 points.
		Assert.Equal(3, tSkill.mSkillXp);
		Assert.Equal("Upgrade", Offer("Skills/Learn"));
		Assert.Equal("10", Text("Skills/ScrollView/Grid/Elementargeschoss/Price/Value"));
		Click("Skills/Learn");
		Assert.Equal(4, tSkill.mSkillXp);
		Assert.Equal(10, Hero.adventurePoints);
		Assert.Equal("10", Text("Skills/AdventurePoints/Value"));
		// At level 4 the centred skill has no upgrade left, so Learn is off.
		Assert.Equal("", Offer("Skills/Learn"));
		Assert.Same(tSkill, Find("Skills/ScrollView/Grid").GetComponent<UICenterOnChild>().centeredObject.GetComponent<ShowcaseSkill>().MSkill);

		// Level 4 opens four evolutions, each unlearned and priced at 10.
		foreach (string tName in new[] { "Flammenhieb", "Erdschild", "Blitzangriff2", "Verderben" })
		{
			Assert.False(Skill(tName).mlearned);
			Assert.Equal("10", Text("Skills/ScrollView/Grid/" + tName + "/Price/Value"));
		}
		Click("Skills/ScrollView/Grid/Flammenhieb");
		Assert.Equal("Learn", Offer("Skills/Learn"));
		Assert.Equal("", Offer("Skills/Equip"));
		// Learning Flammenhieb spends the last 10 points, and the Learn button then turns into
		// Upgrade.
		Click("Skills/Learn");
		Assert.True(Skill("Flammenhieb").mlearned);
		Assert.Equal(0, Hero.adventurePoints);
		Assert.Equal(2, Hero.CountLearnedSkills());
		Assert.Equal("Upgrade", Offer("Skills/Learn"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void UpgradeAndLearningAreRefusedWithTheWindowWhenPointsAreShort()
	{
		OpenSkills();
		SkillMin tSkill = Skill("Elementargeschoss");
		// 9 points are one short of the 10 the upgrade costs, so the level stays 3 and NoPoints
		// opens.
		Hero.adventurePoints = 9;
		Click("Skills/Learn");
		Assert.Equal(3, tSkill.mSkillXp);
		Assert.Equal(9, Hero.adventurePoints);
		Assert.True(Find("Skills/NoPoints").activeSelf);
		Assert.Equal("You do not have enough adventure points.", Text("Skills/NoPoints"));
		Click("Skills/NoPoints/Ok");
		Assert.Null(Driver.Find("Skills/NoPoints"));

		// 19 points pay for the upgrade and leave 9, one short of the price of Erdschild.
		Hero.adventurePoints = 19;
		Click("Skills/Learn");
		Click("Skills/ScrollView/Grid/Erdschild");
		Click("Skills/Learn");
		Assert.False(Skill("Erdschild").mlearned);
		Assert.Equal(9, Hero.adventurePoints);
		Assert.True(Find("Skills/NoPoints").activeSelf);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SkillSlotIsBoughtForDiamondsOrRefusedWithThePopup()
	{
		OpenSkills();
		Click("Skills/ScrollView/Grid/SkillSlotCard");
		Assert.Equal("Buy", Offer("Skills/Learn"));
		Assert.Equal("", Offer("Skills/Equip"));
		// One skill against seven slots.
		Assert.Equal("1/7", Text("Skills/ScrollView/Grid/SkillSlotCard"));
		// Buying a slot with the single diamond is refused, and the popup opens.
		Click("Skills/Learn");
		Assert.Equal(7, Hero.mMaxSkillSlots);
		Assert.Equal(1, Hero.Diamond);
		Assert.True(Find("Skills/NoDiamonds").activeSelf);
		Click("Skills/NoDiamonds/Ok");

		// 1 + 5 = 6 diamonds; the slot costs 5, which leaves 1 and raises the slots to 8.
		Hero.IncreaseDiamonds(5);
		Click("Skills/Learn");
		Assert.Equal(8, Hero.mMaxSkillSlots);
		Assert.Equal(1, Hero.Diamond);
		Assert.Equal("1/8", Text("Skills/ScrollView/Grid/SkillSlotCard"));
		Assert.Null(Driver.Find("Skills/NoDiamonds"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SlotsLevelsEvolutionsAndBoughtSlotsSurviveARestart()
	{
		OpenSkills();
		// Slot two is filled and the upgrade takes 20 points down to 10. Verderben takes the last
		// 10, and the bought slot takes 5 of 6 diamonds; then the game is quit.
		Click("Skills/Slots/Slot2");
		Click("Skills/Equip");
		Click("Skills/Learn");
		Click("Skills/ScrollView/Grid/Verderben");
		Click("Skills/Learn");
		Hero.IncreaseDiamonds(5);
		Click("Skills/ScrollView/Grid/SkillSlotCard");
		Click("Skills/Learn");
		Click("Skills/Back");
		Click("MainMenu/Buttons/Settings");
		Click("Settings(Clone)/Quit");

		Restart();
		Click("Profile1");
		// After the restart, slot two holds the skill at level 4 and slot one stays empty.
		Assert.Equal("Elementargeschoss", Hero.SkillSet[1].mAnimation);
		Assert.Null(Hero.SkillSet[0]);
		Assert.Equal(4, Hero.SkillSet[1].mSkillXp);
		Assert.True(Skill("Verderben").mlearned);
		Assert.False(Skill("Flammenhieb").mlearned);
		// Five skills: Elementargeschoss and its four evolutions, learned or not.
		Assert.Equal(5, Hero.ShowSkillInventory().Length);
		Assert.Equal(0, Hero.adventurePoints);
		Assert.Equal(8, Hero.mMaxSkillSlots);
		Click("MainMenu/Buttons/Skills");
		Assert.Equal("Elementargeschoss", Find("Skills/Slots/Slot2").GetComponent<UISprite>().spriteName);
		// Five skills against eight slots.
		Assert.Equal("5/8", Text("Skills/ScrollView/Grid/SkillSlotCard"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ButtonsFollowTheCentredCardAndTheChosenSlot()
	{
		OpenSkills();
		UIButtonEquip tEquip = Find("Skills/Equip").GetComponent<UIButtonEquip>();
		Click("Skills/Learn");
		// Centred Elementargeschoss at level 4, no slot chosen: nothing on the right, nothing left to upgrade.
		Assert.Equal("", Offer("Skills/Equip"));
		Assert.Equal("", Offer("Skills/Learn"));
		Click("Skills/Slots/Slot1");
		Assert.Equal("Equip", Offer("Skills/Equip"));
		// A call for a skill that is not the centred one leaves the button off.
		tEquip.ChooseFunction(Skill("Erdschild"));
		Assert.Equal("", Offer("Skills/Equip"));
		tEquip.ChooseFunction(Skill("Elementargeschoss"));
		Assert.Equal("Equip", Offer("Skills/Equip"));
		// A slot click centres the skill it holds.
		Click("Skills/Equip");
		// An unlearned evolution offers Learn and no Equip.
		Click("Skills/ScrollView/Grid/Blitzangriff2");
		Assert.Equal("", Offer("Skills/Equip"));
		Assert.Equal("Learn", Offer("Skills/Learn"));
		Click("Skills/Slots/Slot1");
		// Slot one holds the skill just equipped, so clicking it centres that card and offers
		// Unequip; the empty Slot3 offers Equip.
		Assert.Equal("Elementargeschoss", Find("Skills/ScrollView/Grid").GetComponent<UICenterOnChild>().centeredObject.name);
		Assert.Equal("Unequip", Offer("Skills/Equip"));
		Click("Skills/Slots/Slot3");
		Assert.Equal("Equip", Offer("Skills/Equip"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void AttributeTooltipShowsAfterAHoverAndFadesWhenLeft()
	{
		OpenSkills();
		NGUIDriver.Hover("Skills/Attributes/Ausdauer", true);
		// A hover that ends at once shows no tooltip, even a second later.
		NGUIDriver.Hover("Skills/Attributes/Ausdauer", false);
		Driver.Advance(1f);
		Assert.Null(Driver.Find("Skills/Tooltip"));

		NGUIDriver.Hover("Skills/Attributes/Staerke", true);
		// The tooltip appears after more than 0.6 s and by 0.8 s of hovering.
		Driver.Advance(0.6f);
		Assert.Null(Driver.Find("Skills/Tooltip"));
		Driver.Advance(0.2f);
		Assert.Equal("Strength", Text("Skills/Tooltip/Name"));
		Assert.Equal("Increases the damage of your melee attacks.", Text("Skills/Tooltip/Desc"));
		Assert.Equal("Str", Find("Skills/Tooltip/Icon").GetComponent<UISprite>().spriteName);
		Driver.Advance(1f);
		// It stays drawn while the hover lasts and is gone half a second after the hover ends.
		Assert.Contains("\"Strength\"", NGUIDriver.Render());
		NGUIDriver.Hover("Skills/Attributes/Staerke", false);
		Driver.Advance(0.5f);
		Assert.Null(Driver.Find("Skills/Tooltip"));

		// A click shows the tooltip at once, and it is gone after 7 s.
		Click("Skills/Attributes/Resistenz");
		Assert.Equal("Resistance", Text("Skills/Tooltip/Name"));
		Driver.Advance(7f);
		Assert.Null(Driver.Find("Skills/Tooltip"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheTutorialHintOfTheLearnButtonMayBeMissing()
	{
		OpenSkills();
		// An inactive tutorial, the upgrade global set and a Learn button without its hint child
		// must still let the upgrade and the learning go through.
		GameObject tTutorial = new GameObject("Tutorial");
		tTutorial.SetActive(false);
		GameManager.Instance().tutorial = tTutorial.AddComponent<SequentialEventManager>();
		GameManager.Instance().Globals.SetGlobal("Skill Upgrade", "true");
		UnityEngine.Object.Destroy(Find("Skills/Learn").transform.Find("New Olli").gameObject);
		Click("Skills/Learn");
		Click("Skills/ScrollView/Grid/Flammenhieb");
		Assert.Equal("Learn", Offer("Skills/Learn"));
		Click("Skills/Learn");
		Assert.True(Skill("Flammenhieb").mlearned);
		Assert.Equal("Upgrade", Offer("Skills/Learn"));
	}

	[Fact]
	public void AnEffectPlaysItsSoundsBesideAnAudioSourceAlreadyThere()
	{
		// The effect volume is stored first, and the added source takes on 0.5.
		PlayerPrefs.SetFloat("OptionEffectVolume", 0.5f);
		AudioSource tOwn = Make<AudioSource>("Effect");
		sdFX tFX = tOwn.gameObject.AddComponent<sdFX>();
		tFX.sounds = new[] { "Hit" };
		Driver.Step(2);
		// sdFX adds a second AudioSource for its sounds and leaves the first without a clip.
		AudioSource tAdded = tOwn.GetComponents<AudioSource>()[1];
		Assert.Equal("Hit", tAdded.clip.name);
		Assert.Equal(0.5f, tAdded.volume);
		Assert.Null(tOwn.clip);
	}
}
