/*
 * Refreshes the player's hit-point slider and the current and maximum labels every frame, finding
 * the GameManager object by name when the field is empty.
 */
using UnityEngine;

public class BarLifeLabels : UILabeledBar
{
	private Combatant mPlayer;

	public void Update()
	{
		if (this.mGameManager == null)
		{
			this.mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		this.mPlayer = this.mGameManager.Player;
		float sliderValue = (float)this.mPlayer.HPNow / this.mPlayer.totalHitPoints();
		this.mSlider.sliderValue = sliderValue;
		this.mActLife.text = this.mPlayer.HPNow.ToString();
		this.mMaxLife.text = this.mPlayer.totalHitPoints().ToString();
	}
}
