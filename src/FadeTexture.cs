using System.Collections;
using UnityEngine;

/// <summary>
/// Full-screen black sprite that fades out to reveal the screen, then hides itself.
/// </summary>
public class FadeTexture : MonoBehaviour {

	public UISprite mSprite;
	public float mFadeTime = 1f;

	public void FadeOut() {
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		gameObject.SetActive(true);
		StartCoroutine(Fade());
	}

	private IEnumerator Fade() {
		float tTime = 0f;
		Color tColor = mSprite.color;
		while (tTime < mFadeTime) {
			tTime += Time.deltaTime;
			tColor.a = tTime < mFadeTime ? 1f - tTime / mFadeTime : 0f;
			mSprite.color = tColor;
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
