using UnityEngine;

/// <summary>
/// Localizes the floating texts of buffs from the shared text table of GUILoca.
/// </summary>
public class BuffLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
