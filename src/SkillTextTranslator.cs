/*
 * On Awake, replaces the attached UILabel's text with its SkillLoca translation.
 */
using UnityEngine;

public class SkillTextTranslator : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        SkillLoca my_loca = gameObject.AddComponent<SkillLoca>();
        var myLabel = GetComponent<UILabel>();
        myLabel.text = my_loca.Loca(myLabel.text);
	}
}
