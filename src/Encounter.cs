using UnityEngine;

/// <summary>
/// What the player meets in a dungeon: fighterOne is the player, fighterTwo the opponent.
/// </summary>
public class Encounter : MonoBehaviour
{
	public enum EncounterType { random }

	public Combatant fighterOne;
	public Combatant fighterTwo;
	public EncounterType encounterType;
}
