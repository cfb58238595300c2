using UnityEngine;

/// <summary>
/// One round of a fight between Fighters[0] (the player) and Fighters[1]; holds the ActiveBuffBimbo.
/// </summary>
public class CombatRound : MonoBehaviour
{
	public Combat combat;
	public Combatant[] Fighters = new Combatant[2];
	public bool BreakAction;
	private int mTurn;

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

	public void SetFighterStruck(Combatant pFighter)
	{
		// TODO(issue 4)
	}

	public void MimicOpponent(Combatant pFighter, bool pShowAnimation)
	{
		// TODO(issue 4)
	}
}
