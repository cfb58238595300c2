using UnityEngine;

/// <summary>
/// A card in the merchant's row: the item for sale, priced in gold or diamonds.
/// </summary>
public class ShopShowcase : MonoBehaviour
{
	public UISprite mBackground;
	public UILabel mName;
	public UILabel mItemLevel;
	public UILabel mPrice;
	public UISprite mCurrency;
	public bool mDiamond;
	private Item mItem;

	public Item Item
	{
		get { return mItem; }
	}

	/// <summary>
	/// Shows the item's name, level and the price ShopBuyItem takes for it: the currency packs at
	/// their fixed prices, everything else at its gold value, or converted by PrizeToDiamond when
	/// pDiamond is set.
	/// </summary>
	public void SetItem(Item pItem, bool pDiamond)
	{
		mItem = pItem;
		mDiamond = pDiamond;

		int tPrice;
		switch (pItem.mItemType)
		{
			case GuiList.ItemType.gold:
				tPrice = 40;
				break;
			case GuiList.ItemType.diamond1:
				tPrice = 500;
				break;
			case GuiList.ItemType.diamond2:
				tPrice = 2000;
				break;
			case GuiList.ItemType.diamond3:
				tPrice = 5000;
				break;
			default:
				tPrice = pItem.getGoldValue();
				if (pDiamond)
				{
					GoldStats tStats = GameObject.Find("GameManager").GetComponent<GoldStats>();
					tPrice = (int)tStats.PrizeToDiamond(tPrice);
				}
				break;
		}
		mPrice.text = tPrice.ToString();
		mCurrency.spriteName = pDiamond ? "Diamant" : "Gold";

		if (pItem is Consumable)
		{
			mName.text = GUILoca.Text(((Consumable)pItem).mKindOfPotion.ToString());
		}
		else if (pItem is Gear)
		{
			mName.text = pItem.getName();
		}
		else
		{
			mName.text = GUILoca.Text(pItem.ItemTypeName(pItem.mItemType));
		}
		mItemLevel.text = pItem is Gear ? pItem.mItemLevel.ToString() : string.Empty;
	}

	public void SetBground(string pSprite)
	{
		mBackground.spriteName = pSprite;
	}
}
