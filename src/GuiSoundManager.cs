using UnityEngine;

/// <summary>
/// Plays the GUI sounds: one AudioSource per GuiList.GUISound, at the effect volume.
/// </summary>
public class GuiSoundManager : MonoBehaviour {

	// Indexed by GuiList.GUISound.
	public AudioSource[] mSounds;

	private float mVolume = 1f;

	void Awake() {
		if (PlayerPrefs.HasKey("OptionEffectVolume"))
			mVolume = PlayerPrefs.GetFloat("OptionEffectVolume");
	}

	public void PlaySound(GuiList.GUISound pSound) {
		int tIndex = (int)pSound;
		if (mSounds == null || tIndex >= mSounds.Length || mSounds[tIndex] == null) {
			Debug.LogWarning("No AudioSource for GUI sound " + pSound);
			return;
		}
		mSounds[tIndex].volume = mVolume;
		mSounds[tIndex].Play();
	}

	/// <summary>
	/// Sets the effect volume; pApplyNow also sets it on the sources right away, playing ones included.
	/// </summary>
	public void SetVolume(float pVolume, bool pApplyNow) {
		mVolume = pVolume;
		if (!pApplyNow || mSounds == null)
			return;
		foreach (AudioSource tSource in mSounds)
			if (tSource != null)
				tSource.volume = pVolume;
	}
}
