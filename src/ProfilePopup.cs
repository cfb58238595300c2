/*
 * Keeps the mGrey sprite's object active exactly while this popup is enabled.
 */
using UnityEngine;

public class ProfilePopup : MonoBehaviour {

    public UISprite mGrey;
    
    
  

    void OnEnable()
    {
        mGrey.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        mGrey.gameObject.SetActive(false);
    }
	
}
