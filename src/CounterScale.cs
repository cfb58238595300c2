/*
 * On Start, scales this object to 1.25 on x and y when the stored AspectRatio preference is
 * exactly 0.75, and logs an error if the key is missing.
 */
using UnityEngine;

public class CounterScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("AspectRatio"))
		{
			float aspect = PlayerPrefs.GetFloat("AspectRatio");
			if (aspect == 0.75f)
			{
                Vector3 scale = new Vector3();
                scale.z = 1;
				scale.x = 1.25f;
                scale.y = 1.25f;
				transform.localScale = scale;	
			}
		}
		else
		{
			Debug.LogError("Cannot counterscale " + gameObject.name + ", because there is no AspectRatio key");	
		}
	}
}
