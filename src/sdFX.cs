using UnityEngine;
using System.Collections;

/// <summary>
/// Plays particle and sound effects once at start, each after its own optional delay.
/// </summary>
public class sdFX : MonoBehaviour 
{
	
	//Params
	
	public ParticleSystem[] fxParticle;
	public float[] particleDelay;
	private AudioSource[] audio;
	public string[] sounds;
	public float[] soundDelay;
	public bool randomParticle;
	public bool randomSound;
	
	
	// Use this for initialization
	void Start () 
	{
		// One AudioSource per sound name; clips are matched to the added sources by index, so
		// other AudioSources on the object are left alone.
		audio = new AudioSource[sounds.Length];
		for (int i = 0; i < sounds.Length; i++)
		{
			audio[i] = gameObject.AddComponent<AudioSource>();
		}
		for (int i = 0; i < audio.Length; i++)
		{
			audio[i].minDistance = 5f;
			audio[i].clip = (AudioClip)Resources.Load("SFX/" + sounds[i], typeof(AudioClip));
		}
		FireInTheHole(); //Fire effect and sound on start.
	}
	
	
	//Fire single or multiple particle/audio waves
	void FireInTheHole()
	{
		Debug.Log(name + ": FIRE IN THE HOLE!");
		
		if (fxParticle.Length > 0)
		{
			if (randomParticle)
			{
				int x = Random.Range(0, fxParticle.Length);
				Debug.Log(name + ": Instantiating particle " + x);
				// A delay array shorter than the effect array gives missing entries a delay of 0.
				StartCoroutine(PlayParticle(fxParticle[x], (particleDelay.Length >= x+1 ? particleDelay[x] : 0)));
			}
			else
			{
				for (int i = 0; i < fxParticle.Length; i++)
				{
					if (particleDelay.Length >= i+1)
					StartCoroutine(PlayParticle(fxParticle[i], particleDelay[i]));
					else 
					StartCoroutine(PlayParticle(fxParticle[i], 0));
				}
			}
		}
		
		if (audio.Length > 0)
		{
			if (randomSound)
			{
				// Picks by sounds.Length, which is also the length of audio.
				int x = Random.Range(0, sounds.Length);
				StartCoroutine(PlaySound(audio[x], (soundDelay.Length >= x + 1 ? soundDelay[x] : 0)));
			}
			else
			{
				for (int i = 0; i < audio.Length; i++)
				{
					if (soundDelay.Length >= i + 1)
					StartCoroutine(PlaySound(audio[i], soundDelay[i]));
					else StartCoroutine(PlaySound(audio[i], 0));
				}
			}
		}
	}
	
	IEnumerator PlayParticle(ParticleSystem thisOne, float delay)
	{
		yield return new WaitForSeconds(delay);
		ParticleSystem bang = Instantiate(thisOne, this.transform.position, thisOne.transform.rotation) as ParticleSystem;
		bang.transform.parent = this.transform;
	}
	
	IEnumerator PlaySound(AudioSource thisSound, float delay)
	{
		yield return new WaitForSeconds(delay);
		// Volume reads from player options when played; an unset key gives 0.
		thisSound.volume = PlayerPrefs.GetFloat("OptionEffectVolume");
		thisSound.Play();
	}
	
}
