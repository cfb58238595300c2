using UnityEngine;

/// <summary>
/// Localizes the race and class names of the player from the shared text table of GUILoca.
/// </summary>
public class PlayerLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
