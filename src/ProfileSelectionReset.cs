/*
 * Starts the main music on Start; Reset deactivates each GameObject in setInactive.
 */
using UnityEngine;

public class ProfileSelectionReset : MonoBehaviour {

	public GameObject[] setInactive;

	// Use this for initialization
	void Start () {
		GameManager.Instance().MainMusicPlay();
	}
	
	public void Reset()
	{
		foreach(GameObject myCrap in setInactive)
		{
			myCrap.SetActive(false);
		}
	}
}
