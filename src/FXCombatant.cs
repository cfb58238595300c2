/*
 * Pairs the inspector-assigned sound and particle fields into FX objects that callers play or poll
 * for completion. Fields left unassigned stay null, and FX skips them, so a fighter may have only
 * sound, only particles or neither for any effect.
 */
using UnityEngine;

/// <summary>
/// A fighter's effects; each getter hands out an FX for the caller to play. A silent hit is the hit without its sound.
/// </summary>
public class FXCombatant : MonoBehaviour
{
	public AudioSource mAttack1Sound;
	public ParticleSystem mAttack1Particle;
	public AudioSource mAttack2Sound;
	public ParticleSystem mAttack2Particle;
	public AudioSource mChargeSound;
	public ParticleSystem mChargeParticle;
	public AudioSource mSpecial1Sound;
	public ParticleSystem mSpecial1Particle;
	public AudioSource mSpecial2Sound;
	public ParticleSystem mSpecial2Particle;
	public AudioSource mHitSound;
	public ParticleSystem mHitParticle;
	public AudioSource mHit2Sound;
	public ParticleSystem mHit2Particle;
	public AudioSource mDieSound;
	public ParticleSystem mDieParticle;

	/// <summary>
	/// Each call builds a new FX around the same shared components, so its IsPlaying reports what
	/// those components are doing, not what this instance started.
	/// </summary>
	public FX Attack1() { return new FX(mAttack1Sound, mAttack1Particle); }
	public FX Attack2() { return new FX(mAttack2Sound, mAttack2Particle); }
	public FX Charge() { return new FX(mChargeSound, mChargeParticle); }
	public FX Special1() { return new FX(mSpecial1Sound, mSpecial1Particle); }
	public FX Special2() { return new FX(mSpecial2Sound, mSpecial2Particle); }
	public FX Hit() { return new FX(mHitSound, mHitParticle); }
	public FX Hit2() { return new FX(mHit2Sound, mHit2Particle); }
	/// <summary>
	/// It shares mHitParticle with Hit, so IsPlaying on either one stays true while that particle
	/// runs.
	/// </summary>
	public FX SilentHit() { return new FX(null, mHitParticle); }
	public FX Die() { return new FX(mDieSound, mDieParticle); }
}
