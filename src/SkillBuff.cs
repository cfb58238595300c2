using UnityEngine;

/// <summary>
/// A buff one fighter (source) put on another (target), lasting mDuration turns; with mOnSource
/// the skill lays it on its own user. It sits on the skill's object beside the BuffOn* components.
/// </summary>
public class SkillBuff : MonoBehaviour
{
	public Combatant mTarget;
	public Combatant mSource;
	public bool mOnSource;
	public int mDuration;
	public int mActualRound;
	public sdFX mFX;
	public ParticleSystem mParticle;
	public BuffOnRecDmg mBuffOnRecDmg;

	public int ActualRound
	{
		get { return mActualRound; }
		set { mActualRound = value; }
	}

	public Combatant GetTarget()
	{
		return mTarget;
	}

	public Combatant GetSource()
	{
		return mSource;
	}
}
