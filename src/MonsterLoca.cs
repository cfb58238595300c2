using UnityEngine;

/// <summary>
/// Localizes the monster names from the shared text table of GUILoca.
/// </summary>
public class MonsterLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
