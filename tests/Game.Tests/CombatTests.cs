using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CombatTests : GameTest
{
	static GameManager Manager()
	{
		return GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	/// <summary>
	/// A hero made in code, as a race prefab holds one: stats, clips, effects, head and six slots.
	/// </summary>
	static Player Hero(int pLevel = 1)
	{
		GameObject go = new GameObject("Held");
		go.SetActive(false);
		go.transform.position = new Vector3(2.5f, 0, 0);
		go.AddComponent<Equipment>();
		Animation tAnimation = go.AddComponent<Animation>();
		foreach (string tClip in new[] { "Idle", "Attack", "Hit1", "Hit2", "Die", "Konter" })
			tAnimation.clips.Add(new AnimationClip { name = tClip, length = tClip == "Die" ? 1f : 0.5f, loop = tClip == "Idle" });
		new GameObject("FX").transform.parent = go.transform;
		go.transform.Find("FX").gameObject.AddComponent<FXCombatant>();
		GameObject tHead = new GameObject("Head");
		tHead.transform.parent = go.transform;
		tHead.transform.localPosition = new Vector3(0, 1.5f, 0);
		Transform tSkills = new GameObject("Skills").transform;
		tSkills.parent = go.transform;
		Transform tGear = new GameObject("Gear").transform;
		tGear.parent = go.transform;
		Player p = go.AddComponent<Player>();
		p.name = "Held";
		p.characterClass = "Mensch";
		p.level = pLevel;
		p.strength = p.endurance = p.intelligence = p.defense = p.resistance = p.initiative = 10;
		p.eHead = tHead.transform;
		p.mSkills = tSkills;
		p.mInventory = tGear;
		p.SkillSet = new SkillMin[6];
		p.autoHit = Skill("Monsters/Moskito", "Stich");
		go.SetActive(true);
		return p;
	}

	/// <summary>
	/// A copy of a skill prefab, or of a monster's skill child, under the hero's skills.
	/// </summary>
	static SkillMin Skill(string pPrefab, string pChild = null)
	{
		GameObject tPrefab = (GameObject)Resources.Load(pPrefab);
		SkillMin tSkill = (pChild == null ? tPrefab.transform : tPrefab.transform.Find("Skills/" + pChild)).GetComponent<SkillMin>();
		return Object.Instantiate(tSkill) as SkillMin;
	}

	/// <summary>
	/// The booted scene with the hero in Wald and the monster as the encounter, as the dungeon sets
	/// them up, then one frame so both have started.
	/// </summary>
	static Monster Meet(Player pHero, string pMonster, int pLevel = 1)
	{
		GameManager m = Manager();
		m.tutorial.gameObject.SetActive(false);
		m.tutorial = null;
		m.InitSaver();
		m.shadow = new[] { new GameObject("ShadowOne"), new GameObject("ShadowTwo") };
		new GameObject("Monsterfloor");
		Driver.Step();
		pHero.InitializeHitPoints();
		pHero.InitializeManaPoints();
		m.StartDungeon(0, true);
		Monster tMonster = ((GameObject)Object.Instantiate(Resources.Load("Monsters/" + pMonster))).GetComponent<Monster>();
		tMonster.AdjustByLevel(pLevel);
		m.encounter = tMonster.GetComponent<Combat>();
		m.lastBoss = new GameObject("Endboss").AddComponent<Encounter>();
		m.ShowPreFightMenu();
		Driver.Step();
		return tMonster;
	}

	static void Boot2()
	{
		Boot();
	}

	[Fact]
	public void AWholeRoundRunsEverySlotAndEndsAtThePreFightScreen()
	{
		Boot2();
		Driver.Log = System.Console.Out;
		Player tHero = Hero();
		tHero.SkillSet[0] = Skill("PlayerSkills/Flammenhieb");
		Monster tMonster = Meet(tHero, "Frostwolf", 3);
		int tMonsterHP = tMonster.HPNow;
		Manager().StartCombat(null);
		Driver.Step(2);
		CombatRound tRound = tMonster.GetComponent<Combat>().GetCombatRound();
		Assert.NotNull(tRound);
		Assert.Same(tHero, tRound.Fighters[0]);
		Assert.Equal(50 - 12, tHero.ManaNow);
		string tScreen = NGUIDriver.Render();
		Assert.Contains("CombatHUD", tScreen);
		Driver.Advance(30f);
		System.Console.WriteLine(string.Join("\n---\n", new HashSet<string>(Driver.Errors)));
		Assert.Empty(Driver.Errors);
		Assert.True(tMonster.HPNow < tMonsterHP);
		Assert.True(Manager().PrefightIsActive());
	}
}
