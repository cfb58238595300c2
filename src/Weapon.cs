using UnityEngine;

/// <summary>
/// Gear that deals minDamage to maxDamage per hit.
/// </summary>
public class Weapon : Gear
{
	public int minDamage;
	public int maxDamage;

	public int Damage()
	{
		return Random.Range(minDamage, maxDamage + 1);
	}

	/// <summary>
	/// A monster's weapon grows with the monster: a level 5 weapon deals 5 to 10.
	/// </summary>
	public void SetDamageRange(int pLevel)
	{
		minDamage = pLevel;
		maxDamage = pLevel * 2;
	}
}
