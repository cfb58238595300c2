using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	/// <summary>
	/// A new profile from the start: profile 1, tutorial skipped, race Mensch, so the city with a
	/// level 3 hero (strength 12, endurance 11, intelligence 9, defense 11, resistance 9,
	/// initiative 11: 85 HP, 55 mana), Elementargeschoss among its skills and the starter weapon.
	/// </summary>
	static Player City()
	{
		NewGameInCity("Mensch");
		return Manager.Player;
	}

	/// <summary>
	/// A copy of a skill prefab, or of a monster's skill child.
	/// </summary>
	static SkillMin Skill(string pPrefab, string pChild = null)
	{
		Transform tPrefab = ((GameObject)Resources.Load(pPrefab)).transform;
		return Object.Instantiate((pChild == null ? tPrefab : tPrefab.Find("Skills/" + pChild)).GetComponent<SkillMin>()) as SkillMin;
	}

	/// <summary>
	/// From the city into Wald, against the monster prefab as the dungeon sets it up, at the
	/// pre-fight screen.
	/// </summary>
	static Monster Meet(string pMonster, int pLevel = 1)
	{
		GameManager m = Manager;
		Click("MainMenu/Buttons/Dungeon");
		Click("Wood");
		Click("Go");
		// The dungeon's first encounter swapped for the test's own monster, on the dungeon's scenario.
		Object.Destroy(m.encounter.gameObject);
		Monster tMonster = ((GameObject)Object.Instantiate(Resources.Load("Monsters/" + pMonster))).GetComponent<Monster>();
		tMonster.AdjustByLevel(pLevel);
		m.encounter = tMonster.GetComponent<Combat>();
		m.ShowPreFightMenu();
		Driver.Step();
		return tMonster;
	}

	/// <summary>
	/// What the pre-fight screen's fight button does.
	/// </summary>
	static void Fight()
	{
		Manager.encounter.GetComponent<Combat>().CompleteTheSet();
		Manager.StartCombat(null);
	}

	/// <summary>
	/// A fight whose round is made and then held still, for the buff rules; the hero without its
	/// weapon, whose damage is random.
	/// </summary>
	static CombatRound HeldRound(string pMonster)
	{
		City().equipment.WeaponSlot = null;
		Monster tMonster = Meet(pMonster);
		Fight();
		Driver.Step();
		CombatRound tRound = tMonster.GetComponent<Combat>().GetCombatRound();
		tRound.BreakAction = true;
		Driver.Step();
		return tRound;
	}

	static SkillBuff Lay(CombatRound pRound, string pSkill, Combatant pSource)
	{
		SkillBuff tBuff = Skill(pSkill).GetComponent<SkillBuff>();
		pRound.GetBimbo().AddBuff(tBuff, pSource, pSource.GetOpponent());
		return (tBuff.mOnSource ? pSource : pSource.GetOpponent()) == pRound.Fighters[0]
			? pRound.GetBimbo().fighterOneBuffs[pRound.GetBimbo().fighterOneBuffs.Length - 1]
			: pRound.GetBimbo().fighterTwoBuffs[pRound.GetBimbo().fighterTwoBuffs.Length - 1];
	}

	[Fact]
	public void AFightRunsRoundAfterRoundUntilTheMonsterDiesIntoTheAftermath()
	{
		Player tHero = City();
		SkillMin tVerderben = Skill("PlayerSkills/Verderben");
		tVerderben.transform.parent = tHero.mSkills;
		tHero.EquipSkill(tHero.ShowSkillInventory()[0], 1);
		tHero.EquipSkill(tVerderben, 0);
		Monster tMonster = Meet("BrutalerPilz", 8);
		Fight();
		// The hero is quicker (initiative 11 against 6): Verderben costs 12 mana, hits, and its
		// poison ticks when the mushroom acts.
		Driver.Advance(1.5f);
		string tScreen = NGUIDriver.Render();
		Assert.Contains("\"Turn 1/6\"", tScreen);
		Assert.Contains("\"43/55\"", tScreen);
		Assert.Contains("\"" + tMonster.HPNow + "/" + tMonster.GetMaxHP() + "\"", tScreen);
		Assert.Contains("# FloatingNumber(Clone)", tScreen);
		Assert.Contains("[Verderben]", tScreen);
		Assert.True(NGUIDriver.Hover("CombatHUD(Clone)/Monster/Buffs/Buff1", true));
		Assert.Contains("\"Verderben\"\n    \"Turns left: 3\"", NGUIDriver.Render());
		Assert.True(NGUIDriver.Click("CombatHUD(Clone)/Tooltip/Close"));
		Assert.DoesNotContain("Turns left", NGUIDriver.Render());

		Manager.StopThePresses = true;
		int tHP = tMonster.HPNow;
		Driver.Advance(5f);
		Assert.Equal(tHP, tMonster.HPNow);
		Manager.StopThePresses = false;

		Driver.Advance(20f);
		Assert.True(Manager.PrefightIsActive());
		Assert.InRange(tMonster.HPNow, 1, tHP - 1);
		Assert.InRange(tHero.HPNow, 1, 84);
		Assert.Equal(55 - 12 - 10, tHero.ManaNow);
		Assert.Equal(0, tHero.manaUsed);
		Assert.True(tMonster.GetComponent<Combat>().GetCombatRound() == null);

		for (int i = 0; i < 3 && !Manager.PostfightIsActive(); i++)
		{
			Fight();
			Driver.Advance(25f);
		}
		Assert.True(tMonster.HPNow <= 0);
		Assert.True(Manager.PostfightIsActive());
		Assert.Equal(UIPostfightState.PostFightState.AfterBattle, Manager.getPostFightGUI().GetComponent<UIPostfightState>().state);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ThePlayerDyingEndsTheFightInTheDeathPath()
	{
		Player tHero = City();
		Monster tMonster = Meet("Frostwolf", 5);
		tHero.HPNow = 3;
		Fight();
		Driver.Advance(6f);
		Assert.True(Manager.GUIDeathIsActive());
		// The end screen (InvOrganizerEnd) sets the dead hero back to full health for the next run.
		Assert.Equal(tHero.GetMaxHP(), tHero.HPNow);
		Assert.False(Manager.PostfightIsActive());
		Assert.Null(tHero.GetComponent<StayDead>());
		Assert.True(tMonster.HPNow > 0);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void EscapeInAFightShowsTheEscapeLabelForAWhile()
	{
		City();
		Meet("Frostwolf");
		Fight();
		Driver.Advance(0.5f);
		Driver.Key(KeyCode.Escape);
		string tScreen = NGUIDriver.Render();
		Assert.Contains("# CombatHUD(Clone)", tScreen);
		Assert.Contains("\"There is no escape from a fight!\"", tScreen);
		Driver.Advance(2.5f);
		Assert.DoesNotContain("no escape", NGUIDriver.Render());
		Assert.Contains("# CombatHUD(Clone)", NGUIDriver.Render());
	}

	[Fact]
	public void DamageIsHalvedByDefenseAndResistanceWithAMinimumOfOneUnlessTrue()
	{
		CombatRound tRound = HeldRound("Frostwolf");
		Combatant tHero = tRound.Fighters[0];
		Combatant tWolf = tRound.Fighters[1];
		// Frostwolf: 40 HP, defense 4, resistance 6.
		tWolf.TakeDamage(new[] { 20, 9, 0 }, 0);
		Assert.Equal(40 - 18 - 6, tWolf.HPNow);
		tWolf.TakeDamage(new[] { 1, 0, 0 }, 0);
		Assert.Equal(16 - 2, tWolf.HPNow);
		tWolf.TakeDamage(new[] { 5, 0, 1 }, 0);
		Assert.Equal(14 - 6, tWolf.HPNow);

		// A skill scales strength 12 and intelligence 9 by its percents (80 and 60), a tenth more
		// per level.
		SkillMin tSlash = Skill("PlayerSkills/Flammenhieb");
		tSlash.mSkillXp = 2;
		Assert.Equal(new[] { 11, 6, 0 }, tHero.DealDamage(tSlash));
		Assert.Equal(1, tHero.DealDamage(Skill("PlayerSkills/Blitzangriff"))[2]);
	}

	[Fact]
	public void BlocksZeroTheirKindOfDamageAndBothMakeImmune()
	{
		CombatRound tRound = HeldRound("Frostwolf");
		Combatant tHero = tRound.Fighters[0];
		ActiveBuffBimbo tBimbo = tRound.GetBimbo();
		Lay(tRound, "PlayerSkills/Granitfaust", tHero);
		int[] tDamage = tBimbo.OnReceiveDamage(SkillList.SkillType.melee, new[] { 20, 9, 0 }, tHero, tHero.GetOpponent());
		Assert.Equal(new[] { 0, 9, 0 }, tDamage);
		Assert.Contains("\"Blocked\"", NGUIDriver.Render());
		// The magic 9 against resistance 9.
		tHero.TakeDamage(tDamage, 0);
		Assert.Equal(85 - 4, tHero.HPNow);

		Lay(tRound, "PlayerSkills/Atmosphaerentausch", tHero);
		Assert.True(tHero.IsImmune(true, true));
		tHero.TakeDamage(new[] { 20, 9, 0 }, 0);
		Assert.Equal(81, tHero.HPNow);
		Assert.False(tRound.Fighters[1].IsImmune(2));
	}

	[Fact]
	public void DamageOverTimeGrowsEachTurnDeniesHealingAndEndsAfterItsDuration()
	{
		CombatRound tRound = HeldRound("Moskito");
		Combatant tHero = tRound.Fighters[0];
		ActiveBuffBimbo tBimbo = tRound.GetBimbo();
		Combatant tMoskito = tRound.Fighters[1];
		Lay(tRound, "PlayerSkills/Verderben", tHero);
		Assert.True(tBimbo.IsFighterHealingDenied(tMoskito));
		// 30 percent of intelligence 9, times 1 + 0.5 per turn gone: 2, 4, 5 magic against
		// resistance 2, plus the physical minimum.
		int[] tTicks = new int[3];
		for (int i = 0; i < 3; i++)
		{
			int tBefore = tMoskito.HPNow;
			tBimbo.OnAction(tMoskito);
			tTicks[i] = tBefore - tMoskito.HPNow;
			tBimbo.EndTurnBuffCheck(tMoskito);
		}
		Assert.Equal(new[] { 2, 4, 5 }, tTicks);
		Assert.Empty(tBimbo.fighterTwoBuffs);
		Assert.False(tBimbo.IsFighterHealingDenied(tMoskito));
	}

	[Fact]
	public void RegenerationHealsButHurtsUnderHealDenial()
	{
		CombatRound tRound = HeldRound("BrutalerPilz");
		Combatant tHero = tRound.Fighters[0];
		ActiveBuffBimbo tBimbo = tRound.GetBimbo();
		tHero.HPNow = 50;
		Lay(tRound, "PlayerSkills/Regeneration", tHero);
		tBimbo.OnAction(tHero);
		Assert.Equal(50 + 4, tHero.HPNow);

		// The mushroom's spores deny healing and poison for 2 (intelligence 9 at 25 percent
		// against resistance 9, both kinds at their minimum).
		Transform tPilz = ((GameObject)Resources.Load("Monsters/BrutalerPilz")).transform;
		tBimbo.AddBuff(tPilz.Find("Skills/Sporen").GetComponent<SkillBuff>(), tRound.Fighters[1], tHero);
		tBimbo.OnAction(tHero);
		Assert.Equal(54 - 4 - 2, tHero.HPNow);
	}

	[Fact]
	public void ReflectAndCounterAnswerAMeleeHit()
	{
		CombatRound tRound = HeldRound("Frostwolf");
		Combatant tHero = tRound.Fighters[0];
		ActiveBuffBimbo tBimbo = tRound.GetBimbo();
		Combatant tWolf = tRound.Fighters[1];
		Lay(tRound, "PlayerSkills/Luftspiegelung", tHero);
		int[] tDamage = tBimbo.OnReceiveDamage(SkillList.SkillType.melee, new[] { 20, 0, 0 }, tHero, tWolf);
		Assert.Equal(new[] { 20, 0, 0 }, tDamage);
		// Half of the physical 20 goes back: 10 against defense 4, plus the magic minimum.
		Assert.Equal(40 - 9, tWolf.HPNow);

		tBimbo.RemoveAllBuffs();
		Lay(tRound, "PlayerSkills/Diamantklinge", tHero);
		tHero.lastOuch = SkillList.SkillType.magic;
		Assert.False(tBimbo.CheckForCounters(tHero));
		tHero.lastOuch = SkillList.SkillType.melee;
		Assert.True(tBimbo.CheckForCounters(tHero));
		tBimbo.OnReceiveDamage(SkillList.SkillType.melee, new[] { 20, 0, 0 }, tHero, tWolf);
		Assert.Equal(31, tWolf.HPNow);
		// After the wolf's effect delay the hero counters with its basic attack: strength 12.
		Driver.Advance(0.4f);
		Assert.Equal(31 - 11, tWolf.HPNow);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ReturnPercentsHitTheAttackerWithTheirShare()
	{
		CombatRound tRound = HeldRound("Frostwolf");
		Combatant tHero = tRound.Fighters[0];
		Combatant tWolf = tRound.Fighters[1];
		BuffOnRecDmg tReturn = Lay(tRound, "PlayerSkills/Granitfaust", tHero).GetComponent<BuffOnRecDmg>();
		tReturn.mReturnPhysDmgPercent = 50;
		tRound.GetBimbo().OnReceiveDamage(SkillList.SkillType.melee, new[] { 20, 0, 0 }, tHero, tWolf);
		// Half of the physical 20: 10 against defense 4, plus the magic minimum.
		Assert.Equal(40 - 9, tWolf.HPNow);
		tReturn.mReturnPhysDmgPercent = 0;
		tReturn.mReturnMagicDmgPercent = 100;
		tRound.GetBimbo().OnReceiveDamage(SkillList.SkillType.magic, new[] { 0, 20, 0 }, tHero, tWolf);
		// The hero's intelligence 9 as magic against resistance 6, plus the physical minimum.
		Assert.Equal(31 - 7, tWolf.HPNow);
		Assert.Equal(85, tHero.HPNow);
	}

	[Fact]
	public void AttributeAndConversionBuffsLastTheirTurns()
	{
		CombatRound tRound = HeldRound("Frostwolf");
		Combatant tHero = tRound.Fighters[0];
		ActiveBuffBimbo tBimbo = tRound.GetBimbo();
		Lay(tRound, "PlayerSkills/Erdschild", tHero);
		Lay(tRound, "PlayerSkills/Lavaschwert", tHero);
		// Erdschild: defense 150 percent plus 2; Lavaschwert: 70 percent of the physical stays,
		// 60 percent of it is added as magic.
		Assert.Equal(11 + 5 + 2, tHero.totalDefense());
		Assert.Equal(new[] { 14, 5 + 12, 0 }, tBimbo.OnAttackDamage(tHero, new[] { 20, 5, 0 }));
		for (int i = 0; i < 2; i++)
			tBimbo.EndTurnBuffCheck(tHero);
		Assert.Equal(18, tHero.totalDefense());
		tBimbo.EndTurnBuffCheck(tHero);
		Assert.Equal(11, tHero.totalDefense());
		Assert.Equal(new[] { 20, 5, 0 }, tBimbo.OnAttackDamage(tHero, new[] { 20, 5, 0 }));
	}

	[Fact]
	public void ABlockedSkillTypeInterruptsTheMonstersTurn()
	{
		Player tHero = City();
		SkillMin tFreeze = Skill("PlayerSkills/Festfrieren");
		tFreeze.transform.parent = tHero.mSkills;
		tHero.EquipSkill(tFreeze, 0);
		Monster tWolf = Meet("Frostwolf");
		Fight();
		// The hero is quicker and freezes the wolf, whose bite is then interrupted, for 2 turns.
		Driver.Advance(1.0f);
		Assert.Contains("\"Interrupted\"", NGUIDriver.Render());
		Assert.NotNull(GameObject.Find("Stunned_in(Clone)"));
		Driver.Advance(2.5f);
		Assert.Equal(85, tHero.HPNow);
		Driver.Advance(3f);
		Assert.True(tHero.HPNow < 85);
		Assert.True(tWolf.HPNow < 40);
	}

	[Fact]
	public void TheQuickerActsFirstAndWithoutManaTheHeroUsesItsBasicAttack()
	{
		Player tHero = City();
		SkillMin tVerderben = Skill("PlayerSkills/Verderben");
		tVerderben.transform.parent = tHero.mSkills;
		tHero.EquipSkill(tVerderben, 0);
		Monster tMoskito = Meet("Moskito");
		tHero.ManaNow = 11;
		Fight();
		// Moskito's initiative 14 beats 11.
		Driver.Advance(1.2f);
		Assert.True(tHero.HPNow < 85);
		Assert.Equal(30, tMoskito.HPNow);
		// Verderben costs 12: the hero's melee basic attack (Attack_Melee) hits instead.
		Driver.Advance(2f);
		Assert.True(tMoskito.HPNow < 30);
		Assert.Equal(11, tHero.ManaNow);
		Assert.Empty(tMoskito.GetComponent<Combat>().GetCombatRound().GetBimbo().fighterTwoBuffs);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LevelsKeepAnElitesHitPointsAndTheXpNeedIsForTheLevelAsked()
	{
		Player tHero = City();
		// Linear 100 and quadratic 10: level 3 needs 390, level 4 needs 400 + 160.
		Assert.Equal(560, Manager.GetComponent<PlayerGlobalInfo>().NeededXpForLevel(4));
		Assert.Equal(390, tHero.NeededXP());
		Monster tWolf = Meet("Frostwolf", 5);
		tWolf.MakeElite();
		int tHP = tWolf.GetMaxHP();
		tWolf.AdjustByLevel(5);
		Assert.Equal(tHP, tWolf.GetMaxHP());
		Assert.Equal(tHP, tWolf.HPNow);
	}

	[Fact]
	public void AHealAndManaPotionAddsItsMana()
	{
		Player tHero = City();
		Consumable tPotion = ((GameObject)Object.Instantiate(Resources.Load("Shop/PotionHeal1"))).GetComponent<Consumable>();
		tPotion.mUseEffect = Consumable.UseEffect.plusAuHP;
		tHero.PutInInventory(tPotion, false);
		tHero.HPNow = 10;
		tHero.ManaNow = 40;
		Click("MainMenu/Buttons/Inventory");
		foreach (Transform t in Driver.Find("Inventory(Clone)/ScrollView/InventarShouter").GetComponent<UIGrid>().GetChildList())
			if ((object)t.GetComponent<InvShowcase>().Item == tPotion)
				Click("Inventory(Clone)/ScrollView/InventarShouter/" + t.name);
		Click("Inventory(Clone)/Drink");
		// A quarter of each maximum (85 HP, 55 mana) plus one, added: 22 HP and 14 mana.
		Assert.Equal(10 + 22, tHero.HPNow);
		Assert.Equal(54, tHero.ManaNow);
		Assert.Equal(54, PlayerPrefs.GetInt("Profile1PlayerMana"));
	}
}
