using UnityEngine;

/// <summary>
/// Localizes the names of gear: prefix, item type and postfix from the shared text table of GUILoca.
/// </summary>
public class GearLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
