using UnityEngine;

/// <summary>
/// Shows the player's adventure points.
/// </summary>
public class UIShowAdventurePoints : MonoBehaviour
{
	public UILabel mLabel;

	private void OnEnable()
	{
		Show();
	}

	public void Show()
	{
		mLabel.text = GameManager.Instance().Player.adventurePoints.ToString();
	}
}
