/*
 * Refreshes the player's mana slider and the current and maximum mana labels every frame, finding
 * the GameManager object by name when the field is empty.
 */
using UnityEngine;

public class BarManaLabels : UILabeledBar
{
	private Combatant mPlayer;

	public void Update()
	{
		if (this.mGameManager == null)
		{
			this.mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		this.mPlayer = this.mGameManager.Player;
		float sliderValue = (float)this.mPlayer.ManaNow / this.mPlayer.totalManaPoints();
		this.mSlider.sliderValue = sliderValue;
		this.mActLife.text = this.mPlayer.ManaNow.ToString();
		this.mMaxLife.text = this.mPlayer.totalManaPoints().ToString();
	}
}
