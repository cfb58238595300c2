/*
 * Shows the player's experience against NeededXP as a slider and two labels; moveBar sets only the
 * slider, to any experience value.
 */
using UnityEngine;

public class BarXPLabels : MonoBehaviour
{
	public UILabel mActLife;
	public UILabel mMaxLife;
	public UISlider mSlider;
	[HideInInspector]
	public Player mPlayer;
	public GameManager mGameManager;

	public void OnEnable()
	{
		this.mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		this.BarUpdate();
	}

	public void BarUpdate()
	{
		this.mPlayer = this.mGameManager.Player;
		float sliderValue = (float)this.mPlayer.PlayerXP / this.mPlayer.NeededXP();
		this.mSlider.sliderValue = sliderValue;
		this.mActLife.text = this.mPlayer.PlayerXP.ToString();
		this.mMaxLife.text = this.mPlayer.NeededXP().ToString();
	}

	/// <summary>
	/// Uses mPlayer, which is set only by BarUpdate, so OnEnable must run before this.
	/// </summary>
	public void moveBar(float pXp)
	{
		this.mSlider.sliderValue = pXp / this.mPlayer.NeededXP();
	}
}
