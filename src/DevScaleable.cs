/*
 * On Start, sets this object's x and y scale to the stored AspectRatio preference, with z at 1,
 * and logs each time that changes the scale.
 */
using UnityEngine;

[SerializePrivateVariables]
public class DevScaleable : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		Vector3 currentScale = new Vector3();
		currentScale.z = 1f;
		// A missing key reads as 0.
		currentScale.x = (PlayerPrefs.GetFloat("AspectRatio"));
		currentScale.y = currentScale.x;
		if(transform.localScale.x != currentScale.x)
		{
			Debug.Log("Dynamically autoscaling " + transform.root.name + " to " 
								+ currentScale.x.ToString());
			transform.localScale = currentScale;
		}
	}
}
