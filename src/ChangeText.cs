/*
 * Sets a label to the localized form of a given string through a GUILoca found or added in Start;
 * calls made before Start do nothing.
 */
using UnityEngine;

public class ChangeText : MonoBehaviour
{
	public UILabel mText;
	private GUILoca loca;

	private void Start()
	{
		if (base.GetComponent<GUILoca>())
		{
			this.loca = base.GetComponent<GUILoca>();
		}
		else
		{
			this.loca = base.gameObject.AddComponent<GUILoca>();
		}
	}

	public void ChangeLabel(string pText)
	{
		if (this.loca != null)
		{
			this.mText.text = this.loca.Loca(pText);
		}
	}
}
