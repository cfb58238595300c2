/*
 * Logs the object's name each time this component is disabled.
 */
using UnityEngine;

public class DisableNotice : MonoBehaviour {
	
	void OnDisable()
	{
		Debug.Log(name + " is being disabled!");	
	}
}
