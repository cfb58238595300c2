/*
 * Debuff settings: magic and melee blocks, a self-effect flag and damage over time.
 */
using UnityEngine;

public class Debuff : StatusEffect
{
	public bool preventMagic;
	public bool preventMelee;
	public bool canEffectSelf;
    public int damageOverTime;
}
