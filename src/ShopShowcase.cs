using UnityEngine;

/// <summary>
/// A card in the merchant's row: the item for sale, priced in gold or diamonds.
/// </summary>
public class ShopShowcase : MonoBehaviour
{
	public UISprite mBackground;
	public bool mDiamond;
	private Item mItem;

	public Item Item
	{
		get { return mItem; }
	}

	public void SetItem(Item pItem, bool pDiamond)
	{
		mItem = pItem;
		mDiamond = pDiamond;
		// TODO(issue 7) show the item's icon, quality and price
	}

	public void SetBground(string pSprite)
	{
		mBackground.spriteName = pSprite;
	}
}
