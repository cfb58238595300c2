using UnityEngine;

public class UIMoreDiamondsButton : MonoBehaviour
{
    public GameManager mGameManager;
	
    public void OnClick()
    {
        mGameManager.ShowDiamondShopGUI();
		// Records the shop as the menu to return to before this menu is deactivated.
		mGameManager.LastMenu = mGameManager.prefabGuiShop;
		GetComponent<DeactivateOther>().DeactivateTarget();
    }
}
