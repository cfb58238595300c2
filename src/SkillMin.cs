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
	public int mMagicalPercent;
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

	public int[] GetSkillDamage(int[] pAttributes)
	{
		// TODO(issue 4)
		return new int[2];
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

	public IEnumerator FireProjectile(float pDelay)
	{
		// TODO(issue 4)
		yield break;
	}

	public IEnumerator DoMagicAttackParticle(float pDelay, Combatant pTarget)
	{
		// TODO(issue 4)
		yield break;
	}

	public IEnumerator DoRangedSpecialParticle(float pDelay, Combatant pTarget)
	{
		// TODO(issue 4)
		yield break;
	}

	public void DoChargeParticle(Vector3 pPosition)
	{
		// TODO(issue 4)
	}

	public void DoMeleeParticle(Transform pHead)
	{
		// TODO(issue 4)
	}

	public int CompareTo(SkillMin pOther)
	{
		int tOrder = mSkillTier.CompareTo(pOther.mSkillTier);
		return tOrder != 0 ? tOrder : string.CompareOrdinal(mSkillName, pOther.mSkillName);
	}
}
