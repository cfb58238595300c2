/*
 * Copies the player's gold and diamond counts into two labels. OnEnable does the work, and
 * ReDisplay and Update both rerun it, so the values refresh every frame.
 */
using UnityEngine;

public class UIDisplayMoney : MonoBehaviour {
	public UILabel mGold;
	public UILabel mDiamond;
	public GameManager mGameManager;
	
	public void OnEnable() {
		if (mGameManager == null) {
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		mGold.text = mGameManager.Player.Gold.ToString();
		mDiamond.text = mGameManager.Player.Diamond.ToString();
	}
	
	public void ReDisplay() {
		OnEnable();
	}

	public void Update() {
		OnEnable();
	}
}
