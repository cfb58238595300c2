/*
 * Deals the per-turn damage of a buff, equal to mDamagePerCent of the buff target's intelligence.
 * With chance mHitSourceChance out of 100 the damage goes back to the buff source, otherwise to
 * the target, and effects spawn on whichever is hit. If mReturnHealthStorage is set, pBuffed is
 * then healed by the HealthStorage of a BuffOnRecDmg on the same GameObject, which must be
 * present.
 */
using UnityEngine;

public class BuffOnTurn : MonoBehaviour 
{
	public int mHitSourceChance;
	public int mDamagePerCent;
	public bool mAsPhysDamage;
	public bool mReturnHealthStorage = true;
	public ParticleSystem mParticle;
	public sdFX mFX;
	public SkillList.ParticlePos mParticleSource;
	public float mDelay;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public void OnTurnEffect(Combatant pBuffed)
	{
		// Gives 0 to 99, so a chance of 30 sends rolls 0 to 29 to the source; damage uses integer
		// math, e.g. intelligence 45 at 20 percent gives 9.
		int pointingChance = UnityEngine.Random.Range(0, 100);
		int[] ouch;
		if (mAsPhysDamage)
			ouch = new int[] { ((GetComponent<SkillBuff>().GetTarget().totalIntelligence() * mDamagePerCent) / 100), 0, 0 };
		else
			ouch = new int[] { 0, ((GetComponent<SkillBuff>().GetTarget().totalIntelligence() * mDamagePerCent) / 100), 0 };
		
		
		
		if (pointingChance < mHitSourceChance)
		{
			if (mFX != null)
				Instantiate(mFX,ParticleSpawnPoint(GetComponent<SkillBuff>().GetSource()), Quaternion.identity);
			if (mParticle != null)
				Instantiate(mParticle, ParticleSpawnPoint(GetComponent<SkillBuff>().GetSource()), Quaternion.identity);

			// The source is hit through TakeBuffDamage, the target below through TakeDamage.
			GetComponent<SkillBuff>().GetSource().TakeBuffDamage(ouch,0);
		}
		else if (pointingChance >= mHitSourceChance)
		{
			if (mFX != null)
				Instantiate(mFX, ParticleSpawnPoint(GetComponent<SkillBuff>().GetTarget()), Quaternion.identity);
			if (mParticle != null)
				Instantiate(mParticle, ParticleSpawnPoint(GetComponent<SkillBuff>().GetTarget()), Quaternion.identity);

			GetComponent<SkillBuff>().GetTarget().TakeDamage(ouch,0);
		}
		
		//KLON KLING KLANG
		if(mReturnHealthStorage)
		{
			pBuffed.Heal(GetComponent<BuffOnRecDmg>().HealthStorage);
		}
	}
	
	/// <summary>
	/// Maps mParticleSource to an anchor; unmatched values return (100,100,100), with no fallback
	/// here.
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
}
