using UnityEngine;

/// <summary>
/// Credits panel of the settings screen.
/// </summary>
public class Credits : MonoBehaviour {

	public GameObject mCredits;
	public UILabel mText;

	/// <summary>
	/// Shows the credits; pEndOfGame is set when they roll after the last boss.
	/// </summary>
	public void ShowCredits(bool pEndOfGame) {
		Debug.Log("Showing credits, end of game: " + pEndOfGame);
		mText.text = GUILoca.Text("CreditsText");
		mCredits.SetActive(true);
	}
}
