using UnityEngine;

public class PlayerAnimation : MonoBehaviour {
	private Animation animation;
	// Use this for initialization
	void Start () {
		animation = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		// Falls back to the idle clip whenever no animation is playing.
		if(!animation.isPlaying)
		{
			animation.Play("RealIdle");
		}
	}
}
