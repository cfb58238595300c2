/*
 * Holds references for a labelled slider and, when enabled, finds the GameManager by name if none
 * was assigned in the inspector.
 */
using UnityEngine;

public class UILabeledBar : MonoBehaviour {
	public UILabel mActLife;
	public UILabel mMaxLife;
	public UISlider mSlider;
	public GameManager mGameManager;
	
	public void OnEnable() 
	{
		if(mGameManager == null)
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
}
