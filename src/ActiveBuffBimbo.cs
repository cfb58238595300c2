using UnityEngine;

/// <summary>
/// The buffs active on each fighter of a CombatRound: fighterOneBuffs belong to Fighters[0],
/// fighterTwoBuffs to Fighters[1]. Every BuffOn* rule is called from here.
/// </summary>
public class ActiveBuffBimbo : MonoBehaviour
{
	public SkillBuff[] fighterOneBuffs = new SkillBuff[0];
	public SkillBuff[] fighterTwoBuffs = new SkillBuff[0];

	/// <summary>
	/// The buffs of a fighter of this round; a fighter of no slot has none.
	/// </summary>
	public SkillBuff[] GetBuffs(Combatant pFighter)
	{
		switch (GetComponent<CombatRound>().GetCombatantIndex(pFighter))
		{
			case 0: return fighterOneBuffs;
			case 1: return fighterTwoBuffs;
			default: return new SkillBuff[0];
		}
	}

	private void SetBuffs(Combatant pFighter, SkillBuff[] pBuffs)
	{
		if (GetComponent<CombatRound>().GetCombatantIndex(pFighter) == 0)
			fighterOneBuffs = pBuffs;
		else
			fighterTwoBuffs = pBuffs;
	}

	/// <summary>
	/// Lays a copy of the skill's buff on the opponent, or on the user with mOnSource. The same
	/// skill's buff already there only starts its count again. A health pool (the clone) starts at
	/// mHealthPercent of the user's maximum hit points.
	/// </summary>
	public void AddBuff(SkillBuff pBuff, Combatant pSource, Combatant pOpponent)
	{
		Combatant tTarget = pBuff.mOnSource ? pSource : pOpponent;
		string tSkillName = pBuff.GetComponent<SkillMin>().mSkillName;
		SkillBuff[] tBuffs = GetBuffs(tTarget);
		foreach (SkillBuff tOld in tBuffs)
		{
			if (tOld != null && tOld.GetComponent<SkillMin>().mSkillName == tSkillName)
			{
				Debug.Log(tSkillName + " on " + tTarget.name + " starts again");
				tOld.ActualRound = 0;
				return;
			}
		}

		SkillBuff tBuff = Instantiate(pBuff) as SkillBuff;
		tBuff.mSource = pSource;
		tBuff.mTarget = tTarget;
		tBuff.ActualRound = 0;
		tBuff.mBuffOnRecDmg = tBuff.GetComponent<BuffOnRecDmg>();
		if (tBuff.mBuffOnRecDmg != null && tBuff.mBuffOnRecDmg.mHealthPercent > 0)
			tBuff.mBuffOnRecDmg.HealthStorage = pSource.GetMaxHP() * tBuff.mBuffOnRecDmg.mHealthPercent / 100;

		SkillBuff[] tMore = new SkillBuff[tBuffs.Length + 1];
		tBuffs.CopyTo(tMore, 0);
		tMore[tBuffs.Length] = tBuff;
		SetBuffs(tTarget, tMore);
		Debug.Log(pSource.name + " lays " + tSkillName + " on " + tTarget.name + " for " + tBuff.mDuration + " turns");
	}

	/// <summary>
	/// False when a buff on the fighter blocks one of the skill's types.
	/// </summary>
	public bool CanUseSkill(Combatant pFighter, SkillMin pSkill)
	{
		foreach (SkillBuff tBuff in GetBuffs(pFighter))
		{
			BuffOnActionTry tTry = tBuff != null ? tBuff.GetComponent<BuffOnActionTry>() : null;
			if (tTry != null && !tTry.OnActionTry(pSkill.mSkillType))
				return false;
		}
		return true;
	}

	/// <summary>
	/// When the fighter acts, each of its buffs does its per-turn effect: damage over time,
	/// regeneration and the final burst (BuffOnAction), then the turn effect (BuffOnTurn).
	/// </summary>
	public void OnAction(Combatant pFighter)
	{
		CombatRound tRound = GetComponent<CombatRound>();
		foreach (SkillBuff tBuff in GetBuffs(pFighter))
		{
			if (tBuff == null)
				continue;
			BuffOnAction tAction = tBuff.GetComponent<BuffOnAction>();
			if (tAction != null)
				tAction.OnAction(tRound);
			BuffOnTurn tTurn = tBuff.GetComponent<BuffOnTurn>();
			if (tTurn != null)
				tTurn.OnTurnEffect(pFighter);
		}
	}

	/// <summary>
	/// The attacker's buffs change the damage it deals (BuffOnAtkDmg).
	/// </summary>
	public int[] OnAttackDamage(Combatant pAttacker, int[] pDamage)
	{
		foreach (SkillBuff tBuff in GetBuffs(pAttacker))
		{
			BuffOnAtkDmg tAtk = tBuff != null ? tBuff.GetComponent<BuffOnAtkDmg>() : null;
			if (tAtk != null)
				pDamage = tAtk.OnAttackDamage(pDamage);
		}
		return pDamage;
	}

	/// <summary>
	/// The receiver's buffs shield, block, reflect and counter the damage (BuffOnRecDmg).
	/// </summary>
	public int[] OnReceiveDamage(SkillList.SkillType pType, int[] pDamage, Combatant pReceiver, Combatant pAttacker)
	{
		CombatRound tRound = GetComponent<CombatRound>();
		foreach (SkillBuff tBuff in GetBuffs(pReceiver))
		{
			if (tBuff != null && tBuff.mBuffOnRecDmg != null)
				pDamage = tBuff.mBuffOnRecDmg.OnRecDmg(pType, pDamage, pReceiver, pAttacker, tRound);
		}
		return pDamage;
	}

	/// <summary>
	/// The sum of the fighter's attribute buffs for the attribute: each adds its percent of the
	/// base value and its flat amount. For example, 150 percent of defense 10 adds 5.
	/// </summary>
	public int AttributeBuffCheck(Combatant pFighter, GuiList.Attrib pAttrib, int pValue)
	{
		float tBonus = 0;
		foreach (SkillBuff tBuff in GetBuffs(pFighter))
		{
			BuffOnAttribute tAttrib = tBuff != null ? tBuff.GetComponent<BuffOnAttribute>() : null;
			if (tAttrib == null)
				continue;
			float[] tChange = tAttrib.OnAttribute(pAttrib);
			// {1, -1} is the answer for another attribute.
			if (tChange[0] == 1 && tChange[1] == -1)
				continue;
			tBonus += pValue * tChange[0] + tChange[1];
		}
		return (int)tBonus;
	}

	/// <summary>
	/// True when a counter buff of the fighter answers the kind of the last hit (lastOuch).
	/// </summary>
	public bool CheckForCounters(Combatant pFighter)
	{
		foreach (SkillBuff tBuff in GetBuffs(pFighter))
		{
			BuffOnRecDmg tRec = tBuff != null ? tBuff.mBuffOnRecDmg : null;
			if (tRec != null && ((tRec.mMeleeCounter && pFighter.lastOuch == SkillList.SkillType.melee)
				|| (tRec.mMagicCounter && pFighter.lastOuch == SkillList.SkillType.magic)
				|| (tRec.mRangedCounter && pFighter.lastOuch == SkillList.SkillType.ranged)))
				return true;
		}
		return false;
	}

	public bool IsFighterHealingDenied(Combatant pFighter)
	{
		foreach (SkillBuff tBuff in GetBuffs(pFighter))
		{
			BuffOnHeal tHeal = tBuff != null ? tBuff.GetComponent<BuffOnHeal>() : null;
			if (tHeal != null && !tHeal.OnHeal())
				return true;
		}
		return false;
	}

	/// <summary>
	/// Counts a turn on each of the fighter's buffs; a buff ends once it has lasted mDuration turns.
	/// </summary>
	public void EndTurnBuffCheck(Combatant pFighter)
	{
		foreach (SkillBuff tBuff in GetBuffs(pFighter))
		{
			if (tBuff == null)
				continue;
			tBuff.ActualRound++;
			if (tBuff.ActualRound >= tBuff.mDuration)
				RemoveBuff(pFighter, tBuff);
		}
	}

	public void RemoveBuff(Combatant pFighter, SkillBuff pBuff)
	{
		SkillBuff[] tBuffs = GetBuffs(pFighter);
		int tIndex = System.Array.IndexOf(tBuffs, pBuff);
		if (tIndex < 0)
			return;
		Debug.Log(pBuff.GetComponent<SkillMin>().mSkillName + " on " + pFighter.name + " ends");
		SkillBuff[] tLess = new SkillBuff[tBuffs.Length - 1];
		System.Array.Copy(tBuffs, 0, tLess, 0, tIndex);
		System.Array.Copy(tBuffs, tIndex + 1, tLess, tIndex, tLess.Length - tIndex);
		SetBuffs(pFighter, tLess);
		Destroy(pBuff.gameObject);
	}

	public void RemoveAllBuffs()
	{
		foreach (SkillBuff tBuff in fighterOneBuffs)
			if (tBuff != null)
				Destroy(tBuff.gameObject);
		foreach (SkillBuff tBuff in fighterTwoBuffs)
			if (tBuff != null)
				Destroy(tBuff.gameObject);
		fighterOneBuffs = new SkillBuff[0];
		fighterTwoBuffs = new SkillBuff[0];
	}
}
