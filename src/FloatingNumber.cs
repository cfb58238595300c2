using UnityEngine;

/// <summary>
/// A number or word that rises over a fighter (prefab "FloatingNumber").
/// </summary>
public class FloatingNumber : MonoBehaviour
{
	private string mText = string.Empty;
	private Color mColor = Color.white;

	public void SetValue(int pValue)
	{
		mText = pValue.ToString();
	}

	public void SetValue(string pValue)
	{
		mText = pValue;
	}

	public void SetColor(Color pColor)
	{
		mColor = pColor;
	}
	// TODO(issue 4) show mText in mColor, rise and fade
}
