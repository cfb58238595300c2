using UnityEngine;

/// <summary>
/// A card in a carousel: icon, background and frame sprites.
/// </summary>
public class Showcase : MonoBehaviour
{
	public UISprite mIcon;
	public UISprite mBackground;
	public UISprite mForeground;
	public bool mIsEnd;
	public bool mIsEnsurance;

	public void MakeEnd(bool pIsEnd)
	{
		mIsEnd = pIsEnd;
	}

	public void SetIcon(string pSprite)
	{
		mIcon.spriteName = pSprite;
	}
}
