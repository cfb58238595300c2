using UnityEngine;

public class DemoLanguage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Overwrites any chosen language for the current profile on every start.
		PlayerPrefs.SetString("Profile" + GameManager.profile + "Language", "Deutsch");
	}
}
