using UnityEngine;

/// <summary>
/// A buff one fighter (source) put on another (target), lasting mDuration rounds.
/// </summary>
public class SkillBuff : MonoBehaviour
{
	public Combatant mTarget;
	public Combatant mSource;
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
