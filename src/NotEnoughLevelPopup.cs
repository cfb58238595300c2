/*
 * Fills the popup with a localized not-enough-level title and text, shows it, and hides it again
 * on click.
 */
using UnityEngine;

public class NotEnoughLevelPopup : MonoBehaviour {

    public UIButton mLeft;
    public UIButton mCancel;
    public UILabel mText;
    public UILabel mTitel;

    public void ShowWindow(int pDiamond)
    {
        // Adds the localization component on first use so the two LocaGui lookups below always
        // find one.
        if (GetComponent<GUILoca>() == null)          
            gameObject.AddComponent<GUILoca>();

        mLeft.gameObject.SetActive(false);
        mCancel.gameObject.SetActive(false);
        mTitel.text = GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.NotEnoughLevel);
        mText.text =  GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.NotEnoughLevelDesc);        
        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        gameObject.SetActive(false);
        Debug.Log("Holy...");
    }
}
