using UnityEngine;

public class CounterScale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.HasKey("AspectRatio"))
		{
			float mAspect = PlayerPrefs.GetFloat("AspectRatio");
			// Only the 0.75 setting written by DevGuiScale is counter-scaled; 1.25 partly offsets
			// that 0.75 shrink.
			if (mAspect == 0.75f)
			{
                Vector3 CounterScale = new Vector3();
                CounterScale.z = 1;
				CounterScale.x = 1.25f;
                CounterScale.y = 1.25f;
				transform.localScale = CounterScale;	
			}
		}
		else
		{
			// The key is written by DevGuiScale.Awake, so that must run first.
			Debug.LogError("Cannot counterscale " + gameObject.name + ", because there is no AspectRatio key");	
		}
	}
}
