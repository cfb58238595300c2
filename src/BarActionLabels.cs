/*
 * Shows the player's action points as a slider and two labels. While the points are below the
 * maximum, it also shows the time until the next point, as minutes and seconds from GameManager.
 */
using UnityEngine;

public class BarActionLabels : MonoBehaviour
{
	public UILabel mActLife;
	public UILabel mMaxLife;
	public UISlider mSlider;
	private Player mPlayer;
	public UILabel mTimeTillNextAP;
	public GameManager mGameManager;

	public void OnEnable()
	{
		if (this.mGameManager == null)
		{
			this.mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		if (this.mPlayer == null)
		{
			this.mPlayer = this.mGameManager.Player;
		}
		// The cast to float stops the division from truncating, so 3 of 5 points gives 0.6.
		float sliderValue = (float)this.mPlayer.actionPoints / this.mPlayer.maxActionPoints;
		this.mSlider.sliderValue = sliderValue;
		this.mActLife.text = this.mPlayer.actionPoints.ToString();
		this.mMaxLife.text = this.mPlayer.maxActionPoints.ToString();
	}

	public void Update()
	{
		// OnEnable runs again every frame so the bar and labels stay current.
		this.OnEnable();
		string text = string.Empty;
		if (this.mGameManager == null)
		{
			this.mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		if (this.mPlayer == null)
		{
			this.mPlayer = this.mGameManager.Player;
		}
		if (this.mPlayer.actionPoints != this.mPlayer.maxActionPoints)
		{
			text = this.mGameManager.GetRemainingAPMinutes() + " : " + this.mGameManager.GetRemainingAPSeconds();
		}
		else
		{
			text = " ";
		}
		this.mTimeTillNextAP.text = text;
	}
}
