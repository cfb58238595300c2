/*
 * Animates the experience bar after a battle. On enable it reads the old and current experience
 * for the active profile from PlayerPrefs and saves the current value as the new baseline. Each
 * frame it moves the shown value toward the target through BarXPLabels.moveBar. In any other state
 * it sets the bar once to the stored experience.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatedXP : MonoBehaviour
{
	public BarXPLabels mXPBar;
	public int oldXp;
	public int targetXp;
	public int xpDiff;
	public UIPostfightState mPostFight;
	public float shownXp;
	public UILabel xplabel;

	// Use this for initialization
	private void OnEnable()
	{
		this.xplabel.text = "+ " + GameManager.Instance().player.lastXpInc;
		if (this.mPostFight.state == UIPostfightState.PostFightState.AfterBattle)
		{
			this.oldXp = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerOldXp");
			this.targetXp = PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerExperience");
			// Saving the target as the new old value makes the next enable start from here, so the
			// same gain is not animated twice.
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "PlayerOldXp", this.targetXp);
			this.xpDiff = this.targetXp - this.oldXp;
			this.shownXp = this.oldXp;
		}
		else
		{
			this.mXPBar.moveBar(PlayerPrefs.GetInt("Profile" + GameManager.profile + "PlayerExperience"));
		}
	}

	// Update is called once per frame
	private void Update()
	{
		if (this.mPostFight.state == UIPostfightState.PostFightState.AfterBattle)
		{
			// The step is one fortieth of the gain, so a gain of 80 moves 2 per frame and finishes
			// in 40 frames; the clamp below stops any overshoot.
			float step = this.xpDiff / 40f;
			if (this.shownXp < this.targetXp)
			{
				this.shownXp += step;
			}
			if (this.shownXp > this.targetXp)
			{
				this.shownXp = this.targetXp;
			}
			this.mXPBar.moveBar(this.shownXp);
		}
	}
}
