/*
 * Adds a GUILoca on start and localizes the first child label; a click activates the target of an
 * attached PopupActivator, if there is one.
 */
using System.Xml.Serialization;
using UnityEngine;


public class ButtonNewProfile : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.AddComponent<GUILoca>();
		if (base.GetComponentInChildren<UILabel>())
		{
			UILabel label = base.GetComponentInChildren<UILabel>();
			label.text = base.GetComponent<GUILoca>().Loca(label.text);
		}
	}

	private void OnClick()
	{
		if (base.GetComponent<PopupActivator>())
		{
			base.GetComponent<PopupActivator>().ActivateTarget();
		}
	}
}
