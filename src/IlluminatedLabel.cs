using UnityEngine;

/// <summary>
/// Label with a glow; its text is set through SetText.
/// </summary>
public class IlluminatedLabel : MonoBehaviour {

	public void SetText(string pText) {
		GetComponent<UILabel>().text = pText;
	}
}
