using UnityEngine;

/// <summary>
/// A slot of the inventory's filter: one click shows only this slot's items, a second click shows
/// everything again (as ShopFilter does for the shop).
/// </summary>
public class InvFilter : MonoBehaviour
{
	public InvOrganizer mOrganizer;
	public UIInvSlotHandler mInvSlotHandler;

	public GuiList.ItemType mItemCategory;

	public void OnClick()
	{
		if (!mInvSlotHandler.IsActive(mItemCategory))
		{
			mInvSlotHandler.MarkUp(mItemCategory);
		}
		else
		{
			mInvSlotHandler.MarkAllDown();
		}
		mOrganizer.Organize();
	}
}
