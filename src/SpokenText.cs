using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dialog line shown from DialogList by its text node: its text in the current language appears
/// letter by letter on the UILabel of this object or a child, starting again on every enable.
/// </summary>
public class SpokenText : MonoBehaviour {

	public DialogList.TextNode textNode;
	public float lettersPerSecond = 40f;

	// Lines currently enabled, for SpokenTextChecker.
	private static List<SpokenText> mShown = new List<SpokenText>();

	private UILabel mLabel;
	private string mText = string.Empty;
	private float mLetters;

	void OnEnable() {
		mShown.RemoveAll(tText => tText == null);
		mShown.Add(this);
		Reset();
	}

	void OnDisable() {
		mShown.Remove(this);
	}

	public void Reset() {
		mLabel = GetComponentInChildren<UILabel>();
		mText = GUILoca.Text(textNode.ToString());
		mLetters = 0f;
		if (mLabel != null)
			mLabel.text = string.Empty;
	}

	void Update() {
		if (!Speaking)
			return;
		mLetters += Time.deltaTime * lettersPerSecond;
		mLabel.text = mText.Substring(0, Mathf.Clamp((int)mLetters, 0, mText.Length));
	}

	/// <summary>
	/// True while the line is not yet shown in full.
	/// </summary>
	public bool Speaking {
		get { return mLabel != null && mLabel.text.Length < mText.Length; }
	}

	/// <summary>
	/// Shows the whole line at once.
	/// </summary>
	public void Complete() {
		mLetters = mText.Length;
		if (mLabel != null)
			mLabel.text = mText;
	}

	public static SpokenText[] Shown {
		get { return mShown.ToArray(); }
	}
}
