/*
 * Fills the popup's headline and body labels with localized strings each time the object is
 * enabled.
 */
using UnityEngine;

public class NoInventoryPopup : MonoBehaviour
{
	public UILabel mHeadline;

	public UILabel mText;

	private void OnEnable()
	{
		// Adds a GUILoca on first need, so both lookups below find one.
		if (GetComponent<GUILoca>() == null)
		{
			base.gameObject.AddComponent<GUILoca>();
		}
		mHeadline.text = GetComponent<GUILoca>().Loca("NoInventoryHeadline");
		mText.text = GetComponent<GUILoca>().Loca("NoInventoryText");
	}
}
