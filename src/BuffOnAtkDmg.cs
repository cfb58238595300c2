using UnityEngine;

/// <summary>
/// Rescales incoming physical damage and adds a share of it to magic, with slot 2 passed through.
/// </summary>
public class BuffOnAtkDmg : MonoBehaviour 
{
	public int mPhysicToMagicPercent = 50; // 50% of the PHYSIC DAMAGE IS CONVERTED TO MAGIC
	public int mPhysicPercent = 50; //DAMAGE BONUS OR MALUS IN PERCENT
	
	public int[] OnAttackDamage(int[] pRawDmg)
	{
		int[] buffedDmg = new int[3];
		buffedDmg[0] = pRawDmg[0] * mPhysicPercent /100;
		// 100 physical at 50/50 gives 50 physical plus 50 added magic. Integer division truncates
		// slot 0.
		buffedDmg[1] = (int)(pRawDmg[1] + ((float)pRawDmg[0] * mPhysicToMagicPercent /100));
		buffedDmg[2] = pRawDmg[2];
		return buffedDmg;
	}
}
