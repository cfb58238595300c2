using UnityEngine;

/// <summary>
/// A sound and a particle effect played together; either may be null.
/// </summary>
public class FX
{
	private AudioSource mSound;
	private ParticleSystem mParticle;

	public FX(AudioSource pSound, ParticleSystem pParticle)
	{
		mSound = pSound;
		mParticle = pParticle;
	}

	public void Play()
	{
		if (mSound != null)
			mSound.Play();
		if (mParticle != null)
			mParticle.Play();
	}

	public bool IsPlaying()
	{
		return (mSound != null && mSound.isPlaying) || (mParticle != null && mParticle.isPlaying);
	}
}
