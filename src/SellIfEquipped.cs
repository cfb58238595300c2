/*
 * Drives the dialog that confirms selling or discarding an inventory item. ItemIsEquipped fills in
 * the item, the text and the button label, then shows the window. A button later calls
 * SellApproved, which hides the window. If the choice was approved, it also unequips any stored
 * gear, pays gold for a sale, destroys the item and reorganizes the inventory grid. The gear field
 * carries state between these two calls.
 */
using UnityEngine;

public class SellIfEquipped : MonoBehaviour 
{
	
	public InvShowcase mInvShowcase;
	public UILabel mText;
	public UILabel mName;
	public UILabel mButtonLabel;
	
	public InvOrganizer oldInvGrid;
	
	public bool mThrow;
	
	private GuiSoundManager mSoundManager;
	private GameManager mGameManager;
	private Gear gear = null;
	
	public void ItemIsEquipped(Item pItem, bool pThrow)
	{
		// gear is only set for Gear items; Reset and SellApproved clear it again afterwards.
		if (pItem is Gear)
		{
			this.gear = (Gear)pItem;
		}
		
		mThrow = pThrow;
		
		// Adds the localization component on first use so that the labels below can be filled.
		if (GetComponent<GUILoca>() == null)
			gameObject.AddComponent<GUILoca>();
		
		mInvShowcase.SetItem(pItem);
		mName.text = pItem.getName();
		if (!mThrow)
		{
		mText.text = GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.ItemEquipped);
		mButtonLabel.text = GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.GeneralSell);
		}
		else 
		{
		mText.text = GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.ItemThrow);
		mButtonLabel.text = GetComponent<GUILoca>().LocaGui(GUILoca.GuiContent.GeneralDiscard);
		}
		
		gameObject.SetActive(true);
	}
	
	public void Reset() //Clean gear on close. Needed, because the gear will otherwise stay in slot and be UnEquipped on the next item sold, which is definitely bad.
	{
	gear = null;
	}
	
	public void SellApproved(bool pApproved)
	{
		// The centered object is read before the item is destroyed, because its x position is
		// needed later to re-center the grid.
		GameObject focused = oldInvGrid.GetComponent<UICenterOnChild>().centeredObject;
		
		
		if (mSoundManager == null)
			mSoundManager = GameObject.Find("GuiSoundManager").GetComponent<GuiSoundManager>();
		
		gameObject.SetActive(false);
		if (pApproved)
		{
	
			if (mGameManager == null)
				mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
			
			GoldStats goldStats = mGameManager.GetComponent<GoldStats>();
			
			int goldValue = 0;
			
			if (mGameManager != null)
			{
				if (gear != null)
				{
					mGameManager.Player.UnEquipGear(gear);
				}
				
				if (!mThrow)
				{
					// GoldStats turns the item's gold value into a sell price, which is cut down
					// to an int before it is paid.
					goldValue = (int)(goldStats.GetSellPrice(mInvShowcase.Item.getGoldValue()));
					mGameManager.Player.IncreaseGold(goldValue, false);
					mSoundManager.PlaySound(GuiList.GUISound.sell);
					mThrow = false;
				}
				else
				{
					mSoundManager.PlaySound(GuiList.GUISound.click);
				}
				// When the centered object is a showcase, this x is passed to Organize so the view
				// stays near where it was.
				float oldX = focused.transform.localPosition.x;
				mInvShowcase.Item.transform.parent = null;
				Destroy(mInvShowcase.Item.gameObject);
				
				//Better fix for inventory undetected changes as suggested
				if (focused.GetComponent<InvShowcase>())
				{
				oldInvGrid.Organize(oldX);
				}
				else oldInvGrid.Organize();
				
			}
		}
		else
		{
			mSoundManager.PlaySound(GuiList.GUISound.click);
		}
		// Cleared on both approve and cancel, so the next dialog never unequips this gear.
		gear = null;
	}

}
