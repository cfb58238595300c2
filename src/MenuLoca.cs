using UnityEngine;

/// <summary>
/// Localizes the menu texts from the shared text table of GUILoca.
/// </summary>
public class MenuLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
