using UnityEngine;

/// <summary>
/// One round of a fight between Fighters[0] (the player) and Fighters[1]; holds the ActiveBuffBimbo.
/// Turn i is both fighters' SkillSet[i]; within a turn the higher initiative acts first, the player
/// on a tie. A skill costs its mana (counted in manaUsed); without enough mana the fighter uses its
/// basic attack, and a skill a buff blocks is interrupted. The round ends after the last turn or
/// when a fighter has died, and hands back to combat.EndCombatRound().
/// </summary>
public class CombatRound : MonoBehaviour
{
	public Combat combat;
	public Combatant[] Fighters = new Combatant[2];
	public bool BreakAction;
	// Seconds between one action's hit and the next action.
	public float mPause = 0.5f;
	private int mTurn;
	private int mAction;
	private Combatant[] mOrder;
	private SkillMin mSkill;
	private bool[] mStruck = new bool[2];
	private float mWait;
	private Combatant mDead;
	private bool mEnded;

	void Start()
	{
		Fighters[0] = combat.fighterOne;
		Fighters[1] = combat.fighterTwo;
		Debug.Log("Combat round starts: " + Fighters[0].name + " against " + Fighters[1].name);
	}

	void Update()
	{
		if (BreakAction || mEnded)
			return;
		if (mWait > 0)
		{
			mWait -= Time.deltaTime;
			return;
		}
		if (mDead != null)
		{
			// The round ends once the dying fighter's hit and death clips are over.
			if (!mDead.animation.IsPlaying("Hit1") && !mDead.animation.IsPlaying("Die"))
				EndRound();
			return;
		}
		if (mSkill != null)
		{
			// Attack marks the fighter struck once its attack clip is over and idle plays again.
			mOrder[mAction].Attack(mSkill);
			if (mStruck[GetCombatantIndex(mOrder[mAction])])
				Strike();
			return;
		}
		if (CheckForDeath())
			return;
		if (mAction > 1)
		{
			if (mTurn + 1 >= Fighters[0].SkillSet.Length)
			{
				EndRound();
				return;
			}
			// The last turn's buff check is Combat.EndCombatRound's.
			GetBimbo().EndTurnBuffCheck(Fighters[0]);
			GetBimbo().EndTurnBuffCheck(Fighters[1]);
			mTurn++;
			mAction = 0;
		}
		StartAction();
	}

	public ActiveBuffBimbo GetBimbo()
	{
		return GetComponent<ActiveBuffBimbo>();
	}

	public int GetTurn()
	{
		return mTurn;
	}

	public int GetCombatantIndex(Combatant pFighter)
	{
		return System.Array.IndexOf(Fighters, pFighter);
	}

	/// <summary>
	/// Marks that the fighter's attack of this turn has been carried out (Combatant.Attack).
	/// </summary>
	public void SetFighterStruck(Combatant pFighter)
	{
		int tIndex = GetCombatantIndex(pFighter);
		if (tIndex >= 0)
			mStruck[tIndex] = true;
	}

	/// <summary>
	/// While a skill hits, the fighter answers with that same skill (a reflection): its animation
	/// if asked, and its projectile and particle sent back.
	/// </summary>
	public void MimicOpponent(Combatant pFighter, bool pShowAnimation)
	{
		Debug.Log(pFighter.name + " mimics " + mSkill.mSkillName);
		if (pShowAnimation)
			pFighter.animation.Play(mSkill.mAnimation);
		pFighter.LastProjectile = mSkill.mProjectile;
		pFighter.LastParticle = mSkill.mParticle;
		pFighter.FireCounterProjectile();
		pFighter.FireCounterParticle();
	}

	/// <summary>
	/// Begins the next fighter's action of this turn: its buffs act, then its skill starts unless a
	/// buff blocks it.
	/// </summary>
	private void StartAction()
	{
		if (mAction == 0)
		{
			mOrder = Fighters[1].totalInitiative() > Fighters[0].totalInitiative()
				? new Combatant[] { Fighters[1], Fighters[0] } : new Combatant[] { Fighters[0], Fighters[1] };
			mStruck = new bool[2];
			Debug.Log("Turn " + (mTurn + 1) + ": " + mOrder[0].name + " acts first");
		}
		Combatant tFighter = mOrder[mAction];
		SkillMin tSkill = tFighter.SkillSet[mTurn];

		GetBimbo().OnAction(tFighter);
		combat.manager.UpdateFightGui();
		if (CheckForDeath())
			return;
		if (!GetBimbo().CanUseSkill(tFighter, tSkill))
		{
			Debug.Log(tFighter.name + " is interrupted: " + tSkill.mSkillName + " is blocked");
			tFighter.DoInterruptedFloater();
			if (System.Array.IndexOf(tSkill.mSkillType, SkillList.SkillType.magic) >= 0)
				tFighter.DoSilenced();
			else
				tFighter.DoStunned();
			mAction++;
			mWait = mPause;
			return;
		}

		if (tFighter.ManaNow < tSkill.mManaCost)
		{
			Debug.Log(tFighter.name + " lacks the mana for " + tSkill.mSkillName);
			tSkill = tFighter.GetMyAutohit();
		}
		else
		{
			tFighter.ManaNow -= tSkill.mManaCost;
			tFighter.manaUsed += tSkill.mManaCost;
		}
		tSkill.SkillsOwner = tFighter;
		mSkill = tSkill;
		// Attack starts a skill only while no idle loops, so the fighter stops first.
		tFighter.StopMoving();
		combat.manager.UpdateFightGui();
	}

	/// <summary>
	/// The hit of the attack: the damage goes through the attacker's and the defender's buffs, then
	/// the skill's buff goes on.
	/// </summary>
	private void Strike()
	{
		Combatant tAttacker = mOrder[mAction];
		Combatant tDefender = tAttacker.GetOpponent();
		SkillList.SkillType tKind = KindOf(mSkill);

		int[] tDamage = tAttacker.DealDamage(mSkill);
		tDamage = GetBimbo().OnAttackDamage(tAttacker, tDamage);
		tDamage = GetBimbo().OnReceiveDamage(tKind, tDamage, tDefender, tAttacker);
		tDefender.lastOuch = tKind;
		tDefender.TakeDamage(tDamage, mSkill.mFXDelay);
		Debug.Log(tAttacker.name + "'s " + mSkill.mSkillName + " leaves " + tDefender.name + " at " + tDefender.HPNow + " HP");

		SkillBuff tBuff = mSkill.GetComponent<SkillBuff>();
		if (tBuff != null)
			GetBimbo().AddBuff(tBuff, tAttacker, tDefender);

		mWait = mSkill.mFXDelay + mPause;
		mSkill = null;
		mAction++;
	}

	/// <summary>
	/// The kind of hit a skill deals for the counters and reflections: its first melee, ranged or
	/// magic type, else its first type.
	/// </summary>
	private SkillList.SkillType KindOf(SkillMin pSkill)
	{
		foreach (SkillList.SkillType tType in pSkill.mSkillType)
			if (tType != SkillList.SkillType.attack)
				return tType;
		return pSkill.mSkillType[0];
	}

	/// <summary>
	/// A fighter at 0 hit points croaks, which ends the round.
	/// </summary>
	private bool CheckForDeath()
	{
		foreach (Combatant tFighter in Fighters)
		{
			if (tFighter.HPNow <= 0)
			{
				Debug.Log(tFighter.name + " has no hit points left");
				if (!tFighter.GetComponent<StayDead>())
					tFighter.Croak();
				mDead = tFighter;
			}
		}
		return mDead != null;
	}

	private void EndRound()
	{
		mEnded = true;
		Debug.Log("Combat round ends after turn " + (mTurn + 1));
		combat.EndCombatRound();
	}
}
