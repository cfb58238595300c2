/*
 * On click, opens the diamond shop through the GameManager, then calls DeactivateTarget on the
 * DeactivateOther component of this object.
 */
using UnityEngine;

public class UIMoreDiamondsButton : MonoBehaviour
{
    public GameManager mGameManager;
	
    public void OnClick()
    {
        mGameManager.ShowDiamondShopGUI();
		GetComponent<DeactivateOther>().DeactivateTarget();
    }
}
