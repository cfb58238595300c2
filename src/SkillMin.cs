using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One skill: its damage, look and sound. Skills sort by tier, then by name.
/// </summary>
public class SkillMin : MonoBehaviour, IComparable<SkillMin>
{
	public string mSkillName;
	public string mAnimation;
	public SkillList.SkillType[] mSkillType;
	public SkillList.FXType mFXType;
	public float mFXDelay;
	public sdFX mFX;
	public ParticleSystem mParticle;
	public Projectile mProjectile;
	public GameObject mSpecial;
	public AnimationClip mReplaceIdle;
	public bool mOmittName;
	public bool mTrueDamage;
	public int mPhysicalPercent;
	public int mMagicalPercent;
	public int mManaCost;
	public int mSkillXp;
	public bool mlearned;
	public SkillList.Tier mSkillTier;
	public AudioSource HitSound;
	public Combatant SkillsOwner;
	private SkillGlobalInfo mGlobalInfo;

	void Awake()
	{
		// A skill is saved by its object's name and loaded back as PlayerSkills/<name>.
		gameObject.name = gameObject.name.Replace("(Clone)", "");
	}

	/// <summary>
	/// Scales the fighter's {physical, magic} by the skill's percents, plus a tenth per skill level.
	/// For example, 40 physical at 120 percent and level 2 gives 40 * 1.2 * 1.2 = 57.
	/// </summary>
	public int[] GetSkillDamage(int[] pAttributes)
	{
		float tLevelFactor = 1 + 0.1f * mSkillXp;
		int[] tDamage = new int[2];
		tDamage[0] = (int)(pAttributes[0] * mPhysicalPercent / 100f * tLevelFactor);
		tDamage[1] = (int)(pAttributes[1] * mMagicalPercent / 100f * tLevelFactor);
		return tDamage;
	}

	public int GetPrice()
	{
		// TODO(issue 8)
		return 0;
	}

	public void SetGlobalInfo(SkillGlobalInfo pGlobalInfo)
	{
		mGlobalInfo = pGlobalInfo;
	}

	/// <summary>
	/// Launches the projectile from the owner's launcher at the owner's opponent.
	/// </summary>
	public IEnumerator FireProjectile(float pDelay)
	{
		yield return new WaitForSeconds(pDelay);
		Debug.Log(SkillsOwner.name + " fires the projectile of " + mSkillName);
		Projectile tProjectile = Instantiate(mProjectile, SkillsOwner.GetLauncher(), Quaternion.identity) as Projectile;
		tProjectile.SetTarget(SkillsOwner);
	}

	public IEnumerator DoMagicAttackParticle(float pDelay, Combatant pTarget)
	{
		yield return new WaitForSeconds(pDelay);
		SpawnEffect(pTarget.GetHead(), null);
	}

	public IEnumerator DoRangedSpecialParticle(float pDelay, Combatant pTarget)
	{
		yield return new WaitForSeconds(pDelay);
		SpawnEffect(pTarget.GetMiddle(), pTarget.eMiddle);
	}

	public void DoChargeParticle(Vector3 pPosition)
	{
		SpawnEffect(pPosition, null);
	}

	public void DoMeleeParticle(Transform pHead)
	{
		SpawnEffect(pHead.position, pHead);
	}

	/// <summary>
	/// Spawns the skill's effect and its particle at the position; with a parent they follow it.
	/// </summary>
	private void SpawnEffect(Vector3 pPosition, Transform pParent)
	{
		if (mFX != null)
		{
			sdFX tFX = Instantiate(mFX, pPosition, Quaternion.identity) as sdFX;
			if (pParent != null)
				tFX.transform.parent = pParent;
		}
		if (mParticle != null)
		{
			ParticleSystem tParticle = Instantiate(mParticle, pPosition, Quaternion.identity) as ParticleSystem;
			tParticle.Play();
			if (pParent != null)
				tParticle.transform.parent = pParent;
		}
	}

	public int CompareTo(SkillMin pOther)
	{
		int tOrder = mSkillTier.CompareTo(pOther.mSkillTier);
		return tOrder != 0 ? tOrder : string.CompareOrdinal(mSkillName, pOther.mSkillName);
	}
}
