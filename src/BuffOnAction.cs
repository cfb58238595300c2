/*
 * Applies a buff's per-round effects each time OnAction is called with the current combat round.
 * These are a damage-over-time tick scaled by the source's intelligence, an effect spawn, a
 * regeneration tick scaled by the target's endurance, and a one-time bomb in the buff's final
 * round that also removes the buff. Target, source, round counter and effect prefabs all come from
 * the SkillBuff on the same GameObject. Where the tick lands decides where the effect spawns.
 * Heals go through the round's GetBimbo() check, which turns a denied heal into damage.
 */
using UnityEngine;
using System.Collections;

public class BuffOnAction : MonoBehaviour 
{
	public float mDotPowerPercent;
	public float mRegPowerPercent;
	public float mPerDurationIncPercent;
	public bool mUseDurFactorForDot;
	public bool mUseDurFactorForReg;
	public float mBombPowerPercent;
	public ParticleSystem mBombParticle;
	public sdFX mBombFX;
	public bool mBlockMelee;
	public bool mBlockRanged;
	public bool mBlockMagic;
	public int mShareDotChance;
	public bool mDotAsPhys;
	public bool mVampireEffect;
	public SkillList.ParticlePos mSpawnPoint;
	/// <summary>
	/// Sentinel equal to ParticleSpawnPoint's default result, so an unmatched mSpawnPoint can be
	/// detected; it is only set in Start and is the zero vector until then.
	/// </summary>
	Vector3 dudVector;
	
	void Start () 
	{
		dudVector = new Vector3(100,100,100);
	}
	
	/// <summary>
	/// Runs DoT, effect, regeneration and bomb in that order and returns 1 on every path.
	/// </summary>
	public int OnAction(CombatRound pRound)
	{
		Combatant target = GetComponent<SkillBuff>().GetTarget();
		Combatant source = GetComponent<SkillBuff>().GetSource();
		// Defaults to the target; only DoT sharing can switch it to the source, and the effect
		// block uses it even when no DoT is configured.
		Combatant spawnPoint = target;
		if(mDotPowerPercent > 0)
		{	
			// Index 0 carries physical and index 1 magic damage, picked by mDotAsPhys below; index
			// 2 stays 0.
			int[] ouch = new int[3];
		    int actual = GetComponent<SkillBuff>().ActualRound;
			// Grows linearly with the buff's round: 10 percent per round at round 3 gives 1 + 0.1
			// * 3 = 1.3.
			float durFac = 1 + (mPerDurationIncPercent/100) * actual;
			float weaponDmg;
			if(source.equipment.WeaponSlot != null)// IF THERE IS A WEAPON EQUIOPPED
				weaponDmg = source.equipment.WeaponSlot.Damage();
			else
				weaponDmg = 1; // NO WEAPON EQUIPPED WPN DMG = 1
			
			Debug.Log("WeaponDmg:  			 " + weaponDmg);
			Debug.Log("Duration Factor          " + durFac);
			Debug.Log("Dot Power Percent        " + mDotPowerPercent);
			Debug.Log("Dot Source Intelligence  " + source.totalIntelligence());
			int damage;
			// Truncated to int, e.g. intelligence 40 at 25 percent with factor 1.3 gives 13, or 10
			// without the factor.
			if(mUseDurFactorForDot)
				damage = (int)(durFac * source.totalIntelligence() * (mDotPowerPercent/100));
			else
				damage = (int)(source.totalIntelligence() * (mDotPowerPercent/100));
			
			// Floors the chosen channel at 1 so every tick deals some damage even with low
			// intelligence.
			if(mDotAsPhys)
			{
				ouch[0] = damage;
				if(ouch[0] < 1)
					ouch[0] = 1;
			}
			else
			{
				ouch[1] = damage;
				if(ouch[1] < 1)
					ouch[1] = 1;
			}
			// DoT Damage
			if(mShareDotChance > 0)
			{
				// Gives 0 to 99, so a share chance of N sends the tick to the source N percent of
				// the time, and 100 or more always does.
				int shareRand = Random.Range(0,100);

                if(shareRand < mShareDotChance)
                {
                    spawnPoint = source;
					source.TakeBuffDamage(ouch,0.4f);
					source.lastOuch = SkillList.SkillType.magic;
				}
                else
                {
                    spawnPoint = target;
					target.TakeBuffDamage(ouch,0.4f);
					target.lastOuch = SkillList.SkillType.magic;
				}
               
			}
			else // NO DOT SHARING
			{
                spawnPoint = target;
				target.TakeBuffDamage(ouch,0.4f);
				target.lastOuch = SkillList.SkillType.magic;
				
				
				// Only reached without sharing; the source gains the sum of both channels, or
				// takes that amount as absolute damage if its healing is denied.
				if(mVampireEffect)
				{
					Debug.Log("VAMPIRE DOT");
					if(pRound.GetBimbo().IsFighterHealingDenied(source))
					   source.TakeAbsoluteDamage(ouch,0.4f);
					else
						source.Heal(ouch[0] + ouch[1]);
					
				}
			}
		}
		
		
		// mFX wins over mParticle; an unmatched spawn position falls back to the combatant's head.
		if(GetComponent<SkillBuff>().mFX != null)
		{
            if (ParticleSpawnPoint(spawnPoint) != dudVector)
                Instantiate(GetComponent<SkillBuff>().mFX, ParticleSpawnPoint(spawnPoint), GetComponent<SkillBuff>().mFX.transform.rotation);
            else
                Instantiate(GetComponent<SkillBuff>().mFX, spawnPoint.GetHead(), GetComponent<SkillBuff>().mFX.transform.rotation);
		}
		else if(GetComponent<SkillBuff>().mParticle != null)
		{
            if (ParticleSpawnPoint(spawnPoint) != dudVector)
                Instantiate(GetComponent<SkillBuff>().mParticle, ParticleSpawnPoint(spawnPoint), GetComponent<SkillBuff>().mParticle.transform.rotation);
            else
                Instantiate(GetComponent<SkillBuff>().mParticle, spawnPoint.GetHead(), GetComponent<SkillBuff>().mParticle.transform.rotation);
		}
		
		
		// Example: endurance 40, 10 percent, factor 1.7 gives 6.8, which Heal receives as 6 while
		// the denied path below rounds it to 7.
		if(mRegPowerPercent > 0)
		{	
			float regHealPowerPercent = mRegPowerPercent;
			float targetEnd = target.totalEndurance();
			float healAmount = 0.0f;
			
			float actual = GetComponent<SkillBuff>().ActualRound;
			float durFac = 1 + (mPerDurationIncPercent/100) * actual;
			
			if(mUseDurFactorForReg)
				healAmount = (targetEnd * durFac * (regHealPowerPercent/100));
			else
				healAmount = (targetEnd * (regHealPowerPercent/100));
			// Regeneration
			Debug.Log("REGENERATION BUFF");
			// A denied heal becomes absolute magic damage with index 2 set to 1, the flag
			// BuffOnRecDmg reads to skip defense and resistance.
			if(pRound.GetBimbo().IsFighterHealingDenied(target))
			{
				int[] dmgAmount = new int[3];
				dmgAmount[0] = 0;
				dmgAmount[1] = Mathf.RoundToInt(healAmount);
				dmgAmount[2] = 1;
				target.TakeAbsoluteDamage(dmgAmount,0.4f);
			}
			else
				target.Heal((int)healAmount);
		}
		
		// Fires once, in the round where mActualRound equals mDuration - 1, so a duration of 3
		// fires at round 2.
		if(mBombPowerPercent > 0 && GetComponent<SkillBuff>().mDuration-1 == GetComponent<SkillBuff>().mActualRound)
		{
			int[] ouch = new int[3];
		    int actual = GetComponent<SkillBuff>().ActualRound;
			float durFac = 1 + (mPerDurationIncPercent/100) * actual;
			float weaponDmg;
			if(source.equipment.WeaponSlot != null)// IF THERE IS A WEAPON EQUIOPPED
				weaponDmg = source.equipment.WeaponSlot.Damage();
			else
				weaponDmg = 1; // NO WEAPON EQUIPPED WPN DMG = 1
			// Magic only, always scaled by the duration factor and with no floor: 200 percent of
			// intelligence 40 at factor 1.2 gives 96.
			ouch[1] = (int)((mBombPowerPercent/100) * source.totalIntelligence() * durFac);
			if(mBombFX != null)
				Instantiate(mBombFX, ParticleSpawnPoint(target), mBombFX.transform.rotation);
			
			if(mBombParticle != null)
				Instantiate(mBombParticle, ParticleSpawnPoint(target), mBombParticle.transform.rotation);
			
			target.TakeDamage(ouch,0.4f);
			
			// The buff is removed through the round's GetBimbo() right after the bomb damage.
			pRound.GetBimbo().RemoveBuff(target,GetComponent<SkillBuff>());
		}
		
		
		// Compares the first type of the target's skill at index pRound.GetTurn() with each
		// enabled block flag.
		if((mBlockMelee && (GetComponent<SkillBuff>().GetTarget().SkillSet[pRound.GetTurn()].mSkillType[0] == SkillList.SkillType.melee))
		  	|| (mBlockRanged && GetComponent<SkillBuff>().GetTarget().SkillSet[pRound.GetTurn()].mSkillType[0] == SkillList.SkillType.ranged)
			||(mBlockMagic && GetComponent<SkillBuff>().GetTarget().SkillSet[pRound.GetTurn()].mSkillType[0] == SkillList.SkillType.magic))
		{
			int targetIndex = pRound.GetCombatantIndex(GetComponent<SkillBuff>().GetTarget());
		}
		return 1;
	}
	
	/// <summary>
	/// Maps mSpawnPoint to the matching anchor on the combatant; any value without a case returns
	/// (100,100,100), equal to dudVector.
	/// </summary>
	private Vector3 ParticleSpawnPoint(Combatant target)
    {	
        Vector3 start = new Vector3();
        switch (mSpawnPoint)
        {
            case SkillList.ParticlePos.head:
                start = target.GetHead();
                break;
            case SkillList.ParticlePos.middle:
                start = target.GetMiddle();
                break;
			case SkillList.ParticlePos.foot:
                start = target.GetFoot();
                break;
			case SkillList.ParticlePos.floor:
                start = target.GetFloor();
                break;
			case SkillList.ParticlePos.launcher:
                start = target.GetLauncher();
                break;
			case SkillList.ParticlePos.weapon:
                start = target.GetWeapon();
                break;
            default:
                start = new Vector3(100, 100, 100);
                break;
        }
        return start;
    }
	
	
	// COROUTINES HERE
	IEnumerator DelayRestrained(float delay,CombatRound pRound)
	{
		// Waits the given seconds of scaled game time, then shows the interrupted floater on the
		// buff's target; pRound is not read.
		yield return new WaitForSeconds(delay);
		GetComponent<SkillBuff>().GetTarget().DoInterruptedFloater();
	}
}
