/*
 * Each time this object is enabled, buttons in one list are made clickable with a white sprite,
 * and buttons in the other list are made unclickable with a grey sprite.
 */
using UnityEngine;

[SerializePrivateVariables]
public class ButtonManager : MonoBehaviour
{

	private UIButton[] enable;
	private UIButton[] disable;


	void OnEnable ()
	{
		Enablebuttons ();
		// This runs after enabling, so a button listed in both arrays ends up disabled and grey.
		DisableButtons ();
	}

	//disable buttons in list
	void DisableButtons ()
	{
		foreach (UIButton button in disable) {
			Debug.Log ("Disabling button " + button.name);
			// Any collider type is switched off.
			if (button.GetComponent<Collider> ()) {
				Debug.Log (button.name + "'scollider is going off");
				button.GetComponent<Collider> ().enabled = false;
			}
			if (button.transform.GetComponentInChildren<UISprite> ()) {
				Debug.Log (button.name + "'s background sprite is going grey");
				button.transform.GetComponentInChildren<UISprite> ().color = Color.grey;
			}
			//turns off collider
			//turns button grey
		
		}
	
	}

	//enable buttons in list
	void Enablebuttons ()
	{
		foreach (UIButton button in enable) {
			// Only a BoxCollider is switched back on here, while DisableButtons switches off any
			// Collider type.
			if (button.GetComponent<BoxCollider> ()) {
				button.GetComponent<BoxCollider> ().enabled = true;
			}
			if (button.transform.GetComponentInChildren<UISprite> ()) {
				button.transform.GetComponentInChildren<UISprite> ().color = Color.white;
			}
		
		}
	
	}
}
