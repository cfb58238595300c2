/*
 * Toggles a shop filter: the first click shows and marks only this category, and a second click
 * restores all items.
 */
using UnityEngine;

public class ShopFilter : MonoBehaviour 
{
	public ShopOrganizer mOrganizer;
	public UIInvSlotHandler mInvSlotHandler;

	public GuiList.ItemType mItemCategory;
	
	public void OnClick()
	{
		if(!mInvSlotHandler.IsActive(mItemCategory))
		{
			mOrganizer.OrganizeOnly(mItemCategory);
			mInvSlotHandler.MarkUp(mItemCategory);
		}
		else
		{
			mOrganizer.Organize();
			mInvSlotHandler.MarkAllDown();
		}
	}
}
