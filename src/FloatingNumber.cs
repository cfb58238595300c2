using UnityEngine;

/// <summary>
/// A number or word that rises over a fighter (prefab "FloatingNumber"), fades out over
/// mLifeTime seconds and then destroys itself.
/// </summary>
public class FloatingNumber : MonoBehaviour
{
	public UILabel mLabel;
	public UIPanel mPanel;
	public float mLifeTime = 1.5f;
	public float mRiseSpeed = 0.5f;
	private string mText = string.Empty;
	private Color mColor = Color.white;
	private float mAge;

	public void SetValue(int pValue)
	{
		SetValue(pValue.ToString());
	}

	public void SetValue(string pValue)
	{
		mText = pValue;
		mLabel.text = mText;
	}

	public void SetColor(Color pColor)
	{
		mColor = pColor;
	}

	void Update()
	{
		mAge += Time.deltaTime;
		transform.Translate(new Vector3(0, mRiseSpeed * Time.deltaTime, 0));
		mPanel.alpha = 1 - mAge / mLifeTime;
		if (mAge >= mLifeTime)
			Destroy(gameObject);
	}
}
