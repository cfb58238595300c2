/*
 * Filters the damage a buffed combatant receives. OnRecDmg takes the incoming physical, magic and
 * flag array and may send part of it or an intelligence-based amount back to the attacker, reduce
 * or zero channels, or start a delayed counter or a reflect. It returns the same array after
 * editing it in place. A pool in mHealthStorage is drained by hits, and the buff is removed
 * through the round's GetBimbo() once the pool is empty; BuffOnTurn reads it through
 * HealthStorage. Any counter, reflect or block shows a localized floater over the buff's target.
 */
using UnityEngine;
using System.Collections;

public class BuffOnRecDmg : MonoBehaviour 
{
	public int mReturnMagicDmgPercent;
	public int mReturnPhysDmgPercent;
	public int mLifeShieldPercent;
	public int mPhyDmgRedPercent;
	/// <summary>
	/// Recomputed on each call from the target's current HP: HPNow 200 at 25 percent gives 50,
	/// minus 30 physical and 10 magic leaves 10.
	/// </summary>
	int mShieldAmount;
	int mStoredDamage;
	public bool mMeleeCounter;
	public bool mMagicCounter;
	public bool mRangedCounter;
	public Projectile counterProjectile;
	public bool mReflectMeleeDamage;
	public bool mReflectRangedDamage;
	public bool mReflectMagicDamage;
	public bool mReflectAsMagic;
	public bool mReflectDebuffs;
	public int mReflectPercent;
	public float mDelayAfterReflect;
	public ParticleSystem mParticleOnReflect;
	public sdFX mFXOnReflect;
    public SkillList.ParticlePos mParticleSource;
	
	
	public bool mStayActive = true;
	public bool mBlockPhys;
	public bool mBlockMagic;
	public string mFloaterOnRecDmg;
	
	
	// KLON KLING KLANG
	public bool mParticleOnSelf;
	public int mHealthPercent;
	/// <summary>
	/// Pool drained by absorbed damage and set from outside through HealthStorage; mHealthPercent
	/// only switches this behaviour on.
	/// </summary>
	private int mHealthStorage;
	public sdFX mFXOnCounter;
	/// <summary>
	/// The last counter FX spawned, parented to a bone of the attacker.
	/// </summary>
	sdFX mActiveFX;
	
	public int HealthStorage
	{
		set{mHealthStorage = value;}
		get{return mHealthStorage;}
	}
	

	
	
	/// <summary>
	/// Order matters: physical return reads pRawDmg[0] before mPhyDmgRedPercent reduces it, while
	/// reflects read it after that reduction and before blocking zeroes it.
	/// </summary>
	public int[] OnRecDmg(SkillList.SkillType type, int[] pRawDmg, Combatant pReceiver, Combatant pAttacker, CombatRound pRound)
	{
		bool blocked = false;
		if(mLifeShieldPercent > 0)
		{
			mShieldAmount = GetComponent<SkillBuff>().GetTarget().HPNow * mLifeShieldPercent /100;
			mShieldAmount -= pRawDmg[0];
			mShieldAmount -= pRawDmg[1];
			if(mShieldAmount <= 0)
				{
				}
		}
		
        if (mHealthPercent > 0)  // FOR KLON KLING KLANG -------
        
        {
            int[] absorb = new int[3];
            // Flag 0 subtracts defense and resistance, flag 1 counts the full amounts, and any
            // other flag drains nothing: 30 physical against defense 10 plus 5 magic against
            // resistance 8 drains 20.
            if (pRawDmg[2] == 0)
            {

                absorb[0] = pRawDmg[0] - pReceiver.totalDefense();
                absorb[1] = pRawDmg[1] - pReceiver.totalResistance();
            }
            else if (pRawDmg[2] == 1)
            {
                // absorb becomes the same array as pRawDmg, so the clamping below writes into the
                // caller's damage.
                absorb = pRawDmg;
            }

            if (absorb[0] < 0)
                absorb[0] = 0;
            if (absorb[1] < 0)
                absorb[1] = 0;
            int storage = absorb[0] + absorb[1];
            
            mHealthStorage -= storage;
            Debug.Log(pReceiver.name + "'s KLON GOT DAMAGE: " + storage + " it mow has " + mHealthStorage + " left");
        }

        if (mReturnPhysDmgPercent > 0 && pReceiver != null)
		{
			// Sent back immediately as physical damage: 40 physical at 25 percent returns 10.
			pAttacker.TakeDamage(new int[3]{pRawDmg[0] * mReturnPhysDmgPercent/100,0,0},0);
		}
		
		if(mPhyDmgRedPercent > 0)
		{
			// Integer reduction: 40 physical at 30 percent becomes 28.
			pRawDmg[0] = pRawDmg[0] * (100-mPhyDmgRedPercent)/100;
		}
		
		if(mReturnMagicDmgPercent > 0 && pReceiver != null)
		{
			// The returned amount comes from the buffed target's intelligence, not from the hit:
			// intelligence 60 at 50 percent returns 30 magic.
			pAttacker.TakeDamage(new int[3]{0,GetComponent<SkillBuff>().GetTarget().totalIntelligence() * mReturnMagicDmgPercent/100,0},0);
			mStoredDamage += pRawDmg[0] + pRawDmg[1];
		}
		
		
		if(mMeleeCounter ||mMagicCounter ||mRangedCounter )
		{
			// A counter needs the matching type and marks the hit as blocked; its animation waits
			// for the attacker's current skill's mFXDelay.
			if((mMeleeCounter && type == SkillList.SkillType.melee)
			  ||(mMagicCounter && type == SkillList.SkillType.magic)
			  ||(mRangedCounter && type == SkillList.SkillType.ranged))
			{	
				blocked = true;
				Combatant counterer = GetComponent<SkillBuff>().mSource;
				ActiveBuffBimbo minibuffbimbo = counterer.round.GetBimbo();
				StartCoroutine(DoCounterAni(pAttacker.SkillSet[pRound.GetTurn()].mFXDelay,counterer,pAttacker));
			}		
		}
		if(mReflectMeleeDamage && mReflectPercent > 0 && pReceiver != null && type == SkillList.SkillType.melee)
		{
		    Debug.Log(name + " is reflecting an incoming melee attack");
			
			int[] reflectedDamage;
			// Only the physical part is reflected, as magic when mReflectAsMagic is set: 40 at 50
			// percent reflects 20 after mDelayAfterReflect.
			if(mReflectAsMagic)
				reflectedDamage = new int[3]{0,(int)((float)pRawDmg[0] * mReflectPercent /100),0};
			else
				reflectedDamage = new int[3]{(int)((float)pRawDmg[0] * mReflectPercent /100),0,0};
			
			pAttacker.TakeDamage(reflectedDamage,mDelayAfterReflect);
			if(mFXOnReflect != null)
				Instantiate(mFXOnReflect,ParticleSpawnPoint(pAttacker),Quaternion.identity);
			if(mParticleOnReflect != null)
				Instantiate(mParticleOnReflect,ParticleSpawnPoint(pAttacker),Quaternion.identity);
			blocked = true;
			
		}	
		if(mReflectRangedDamage && mReflectPercent > 0 && pReceiver != null && type == SkillList.SkillType.ranged)
		{
		    Debug.Log(name + " is reflecting an incoming ranged attack");
			// Ranged and magic reflects also call MimicOpponent on the round with the buff source
			// before dealing damage; the melee reflect does not.
			pRound.MimicOpponent(GetComponent<SkillBuff>().mSource,false);
			
			
			
			int[] reflectedDamage;
			if(mReflectAsMagic)
				reflectedDamage = new int[3]{0,(int)((float)pRawDmg[0] * mReflectPercent /100),0};
			else
				reflectedDamage = new int[3]{(int)((float)pRawDmg[0] * mReflectPercent /100),0,0};
			
			pAttacker.TakeDamage(reflectedDamage,mDelayAfterReflect);
			if(mFXOnReflect != null)
				Instantiate(mFXOnReflect,ParticleSpawnPoint(pAttacker),Quaternion.identity);
			if(mParticleOnReflect != null)
				Instantiate(mParticleOnReflect,ParticleSpawnPoint(pAttacker),Quaternion.identity);
			blocked = true;
		}	
		if(mReflectMagicDamage && mReflectPercent > 0 && pReceiver != null && type == SkillList.SkillType.magic)
		{
		    Debug.Log(name + " is reflecting an incoming magic attack");
			pRound.MimicOpponent(GetComponent<SkillBuff>().mSource,false);
			
			int[] reflectedDamage;
			if(mReflectAsMagic)
				reflectedDamage = new int[3]{0,(int)((float)pRawDmg[0] * mReflectPercent /100),0};
			else
				reflectedDamage = new int[3]{(int)((float)pRawDmg[0] * mReflectPercent /100),0,0};
			pAttacker.TakeDamage(reflectedDamage,mDelayAfterReflect);
			if(mFXOnReflect != null)
				Instantiate(mFXOnReflect,ParticleSpawnPoint(pAttacker),Quaternion.identity);
			if(mParticleOnReflect != null)
				Instantiate(mParticleOnReflect,ParticleSpawnPoint(pAttacker),Quaternion.identity);
			blocked = true;
		}	
		
		// Spawns the reflect prefabs on the receiver whether or not a reflect happened.
		if(mParticleOnSelf)
		{
			if(mFXOnReflect != null)
				Instantiate(mFXOnReflect,ParticleSpawnPoint(pReceiver),Quaternion.identity);
			if(mParticleOnReflect != null)
				Instantiate(mParticleOnReflect,ParticleSpawnPoint(pReceiver),Quaternion.identity);
		}
		
		// Runs after this hit has been drained from the pool above.
		if(mHealthPercent > 0 && mHealthStorage <= 0)
		{
			pReceiver.round.GetBimbo().RemoveBuff(pReceiver, GetComponent<SkillBuff>());
		}
		
		
		// Blocking comes after the reflects, so those used the unblocked amounts; a channel counts
		// as blocked only if it was positive.
		if(mBlockPhys && pRawDmg[0] > 0)
		{
			pRawDmg[0] = 0;
			blocked =true;
		}
		if(mBlockMagic && pRawDmg[1] > 0)
		{
			pRawDmg[1] = 0;
			blocked = true;
		}
		
		
		// FLOATING BUFF TEXT
		if(blocked)
		{
			// The text is mFloaterOnRecDmg passed through BuffLoca.Loca, adding a BuffLoca
			// component on first use.
			if(mFloaterOnRecDmg != null)
			{
				if(!gameObject.GetComponent<BuffLoca>())
					gameObject.AddComponent<BuffLoca>();
				DoAStringFloater(GetComponent<BuffLoca>().Loca(mFloaterOnRecDmg));
			}
		}
		return pRawDmg;
	}
	
	
//FX
	IEnumerator DoCounterAni(float delay, Combatant counterer, Combatant pAttacker)
	{
		// After the delay, plays "Konter" on animation layer 1 and queues idle afterwards unless
		// the counterer is dead or mStayActive is set.
		yield return new WaitForSeconds(delay);
		
		counterer.animation["Konter"].layer = 1;
			Debug.Log(counterer.name + " is doing counter animation");
			counterer.animation.Play("Konter");
			if(counterer.HPNow > 0 && !mStayActive)
			{
				counterer.resetIdle();
				counterer.animation.PlayQueued(counterer.idleNow.name);
			}
			
			// Counter damage comes from the counterer's auto-hit and lands with no delay.
			int[] ouch = counterer.DealDiscreetDamage(counterer.autoHit);
			pAttacker.TakeDamage(ouch,0);
			
			
			
			
			if(mFXOnCounter != null)
				{
					// Parenting to the bone chosen by BonePoint keeps the FX attached to the
					// attacker.
					mActiveFX = Instantiate(mFXOnCounter, ParticleSpawnPoint(pAttacker), Quaternion.identity) as sdFX;
					mActiveFX.transform.parent = BonePoint(pAttacker);
				}
			
			if(GetComponent<SkillBuff>().mParticle != null)
					Instantiate(GetComponent<SkillBuff>().mParticle, ParticleSpawnPoint(counterer), Quaternion.identity);

			if(counterProjectile != null)
			{
				FireProjectile(pAttacker);
			}
	}
	
	void FireProjectile(Combatant pAttacker)
	{
		// Spawned at the buff source's head and given the attacker as its target.
		Projectile currentProjectile = Instantiate(counterProjectile, GetComponent<SkillBuff>().GetSource().GetHead(), Quaternion.identity) as Projectile;	
		currentProjectile.SetTarget(pAttacker);
	}



    /// <summary>
    /// Same anchor mapping driven by mParticleSource; an unmatched value returns (100,100,100).
    /// </summary>
    private Vector3 ParticleSpawnPoint(Combatant target)
    {	
        Vector3 start = new Vector3();
        switch (mParticleSource)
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
	/// <summary>
	/// Same mapping to bone transforms, but unmatched values fall back to the head.
	/// </summary>
	public Transform BonePoint(Combatant target)
    {	
        Transform start = null;
        switch (mParticleSource)
        {
            case SkillList.ParticlePos.head:
                start = target.eHead;
                break;
            case SkillList.ParticlePos.middle:
                start = target.eMiddle;
                break;
			case SkillList.ParticlePos.foot:
                start = target.eFoot;
                break;
			case SkillList.ParticlePos.floor:
                start = target.eFloor;
                break;
			case SkillList.ParticlePos.launcher:
                start = target.eLaunch;
                break;
			case SkillList.ParticlePos.weapon:
                start = target.eWeapon;
                break;
            default:
                start = target.eHead;
                break;
        }
        return start;
    }

    // SHOW A FLOATING TEXT OVER THE HEAD OF THE COMBATANT
    void DoAStringFloater(string pString)
    {
        // Loads the FloatingNumber prefab on each call and places it at height 1.2, 0.2 ahead in z
        // of the target, in green.
        if (GetComponent<SkillBuff>().mTarget != null)
        {
            Vector3 pos;
            pos.x = GetComponent<SkillBuff>().mTarget.transform.position.x;
            pos.y = 1.2f;
            pos.z = GetComponent<SkillBuff>().mTarget.transform.position.z + 0.2f;
            FloatingNumber fNumber = (FloatingNumber)Instantiate(Resources.Load("FloatingNumber", typeof(FloatingNumber)), pos, Quaternion.identity);
            fNumber.SetValue(pString);
            fNumber.SetColor(Color.green);
        }
    }

}
