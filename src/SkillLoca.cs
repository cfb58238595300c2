using UnityEngine;

/// <summary>
/// Localizes the skill texts from the shared text table of GUILoca.
/// </summary>
public class SkillLoca : MonoBehaviour {

	public string Loca(string pKey) {
		return GUILoca.Text(pKey);
	}
}
