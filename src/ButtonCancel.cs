/*
 * Hides the assigned window when this object is clicked.
 */
using UnityEngine;

public class ButtonCancel : MonoBehaviour
{
	public GameObject mWindow;

	private void OnClick()
	{
		this.mWindow.SetActive(false);
	}
}
