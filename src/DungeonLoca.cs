using UnityEngine;

/// <summary>
/// Localizes the dungeon names from the shared text table of GUILoca.
/// </summary>
public class DungeonLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
