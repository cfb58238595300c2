/*
 * On Awake, writes the formatted version string into this object's UILabel.
 */
using UnityEngine;

public class versionlabel : MonoBehaviour 
{
	void Awake()
	{
		this.GetComponent<UILabel>().text = Version.GetVersion();
	}
}
