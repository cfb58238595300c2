using UnityEngine;

/// <summary>
/// Localizes the floating texts of fighters from the shared text table of GUILoca.
/// </summary>
public class CombatantLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
