using UnityEngine;

/// <summary>
/// Gear that deals minDamage to maxDamage per hit.
/// </summary>
public class Weapon : Gear
{
	public int minDamage;
	public int maxDamage;

	void Start()
	{
		GearStart();
		// Loaded, looted and shop weapons carry only their level; their range follows from it.
		if (maxDamage == 0)
		{
			SetDamageRange(mItemLevel);
		}
	}

	public int Damage()
	{
		return Random.Range(minDamage, maxDamage + 1);
	}

	/// <summary>
	/// The range grows with the level: a level 5 weapon deals 5 to 15, as the level 1 starter
	/// weapon deals 1 to 3.
	/// </summary>
	public void SetDamageRange(int pLevel)
	{
		minDamage = pLevel;
		maxDamage = pLevel * 3;
	}
}
