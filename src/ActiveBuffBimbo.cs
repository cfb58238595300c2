using UnityEngine;

/// <summary>
/// The buffs active on each fighter of a CombatRound.
/// </summary>
public class ActiveBuffBimbo : MonoBehaviour
{
	public SkillBuff[] fighterOneBuffs = new SkillBuff[0];
	public SkillBuff[] fighterTwoBuffs = new SkillBuff[0];

	public int AttributeBuffCheck(Combatant pFighter, GuiList.Attrib pAttrib, int pValue)
	{
		// TODO(issue 4)
		return 0;
	}

	public bool CheckForCounters(Combatant pFighter)
	{
		// TODO(issue 4)
		return false;
	}

	public void EndTurnBuffCheck(Combatant pFighter)
	{
		// TODO(issue 4)
	}

	public void RemoveBuff(Combatant pFighter, SkillBuff pBuff)
	{
		// TODO(issue 4)
	}

	public void RemoveAllBuffs()
	{
		// TODO(issue 4)
	}

	public bool IsFighterHealingDenied(Combatant pFighter)
	{
		// TODO(issue 4)
		return false;
	}
}
