/*
 * When enabled during an encounter, shows the second fighter's hit points after a 0.1 second wait,
 * filling the slider with current over total hit points.
 */
using System.Collections;
using UnityEngine;

public class BarLifeMonster : UILabeledBar
{
	private Combatant mMonster;

	public void OnEnable()
	{
		if (this.mGameManager == null)
		{
			this.mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		if (this.mGameManager.encounter != null)
		{
			base.StartCoroutine(this.ShowMonsterHP());
		}
	}

	private IEnumerator ShowMonsterHP()
	{
		yield return new WaitForSeconds(0.1f);
		this.mMonster = this.mGameManager.encounter.fighterTwo;
		this.mMonster.UpdateHitPointsRelative();
		float fill = 0f;
		// A zero total leaves the bar empty instead of dividing by zero.
		if (this.mMonster.totalHitPoints() != 0)
		{
			fill = (float)this.mMonster.HPNow / this.mMonster.totalHitPoints();
		}
		this.mSlider.sliderValue = fill;
		this.mActLife.text = this.mMonster.HPNow.ToString();
		this.mMaxLife.text = this.mMonster.totalHitPoints().ToString();
	}
}
