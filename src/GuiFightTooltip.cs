using UnityEngine;

/// <summary>
/// The tooltip of a buff on the fight screen: shown at once, fading out over mFadeTime seconds.
/// </summary>
public class GuiFightTooltip : MonoBehaviour
{
	public UILabel mTitle;
	public UILabel mText;
	public UIPanel mPanel;
	public float mFadeTime = 0.3f;
	private bool mFading;

	public void Show(string pTitle, string pText)
	{
		mTitle.text = pTitle;
		mText.text = pText;
		mFading = false;
		mPanel.alpha = 1;
		gameObject.SetActive(true);
	}

	public void FadeOut()
	{
		mFading = true;
	}

	void Update()
	{
		if (!mFading)
			return;
		mPanel.alpha -= Time.deltaTime / mFadeTime;
		if (mPanel.alpha <= 0)
			ForceOutFadeImmedeately();
	}

	public void ForceOutFadeImmedeately()
	{
		mFading = false;
		mPanel.alpha = 0;
		gameObject.SetActive(false);
	}
}
