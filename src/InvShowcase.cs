/*
 * Shows one Item as an inventory tile. SetItem stores the item first, because the icon, frame and
 * tint helpers all read mItem. It then picks the icon sprite from type and gear quality, the frame
 * from quality, and the background tint from gear attributes. Finally it fills the value, level,
 * amount and new labels. For items of type none, the value label holds a slot count or a raw gold
 * or diamond value; every other type gets a GoldStats sell price.
 */
using static GUILoca;
using UnityEngine;

public class InvShowcase : Showcase
{

	private Item mItem;
	public UILabel mGoldValue;
	public UISprite mItemBG;
	public UILabel mItemLevel;
	public UILabel mItemAmount;
	/// <summary>
	/// Frame sprite names by quality: 0 and 1 both use Q0, 2 uses Q1, 3 uses Q2 and 4 uses Q3.
	/// </summary>
	public string mDesignQ0;
	public string mDesignQ1;
	public string mDesignQ2;
	public string mDesignQ3;
	public UISprite mEquipped;
	public UISprite mGoldIcon;
	public UILabel mNewIndicator;
	
	public Item Item
	{
		get { return mItem; }
	}
	
	public void SetItem(Item pItem)
	{
		
		mItem = pItem;

		int _Quality = 0;
		if (pItem.GetComponent<Gear>())
		{
			_Quality = pItem.GetComponent<Gear>().GetQuality();
		}
		ChangeItemIcon(pItem.getItemType(), _Quality);

		GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();

		ItemSetsQualityFg();
		ItemSetsColorBg();
        GoldStats _Stats = manager.GetComponent<GoldStats>();

		if (mItem.mItemType == GuiList.ItemType.none)
		{
			// When mIsEnd is set, the label shows the player's inventory count over mMaxInvSlots,
			// e.g. 12/20, and the level label is not touched in this branch.
			if(mIsEnd)
			{
				mGoldValue.text = manager.player.ShowInventory().Length + "/" + manager.player.mMaxInvSlots;
			}
			else
			{
				if(pItem.mDiamond)
				{
					mGoldValue.text = pItem.getDiamondValue().ToString();
				}
				else
				{
                    mGoldValue.text = pItem.getGoldValue().ToString();
				}
				mItemLevel.gameObject.SetActive(false);
			}
		}
		else
		{
            // The int cast drops any fraction of the sell price, so 12.9 would show as 12.
            mGoldValue.text = ((int)_Stats.GetSellPrice(pItem.getGoldValue())).ToString();

			mItemLevel.gameObject.SetActive(true);
		}

		if(pItem.mDiamond == true)
		{
			if(mGoldIcon != null)
			{
				mGoldIcon.spriteName = "Diamant";
			}
		}
		else
		{
			if(mGoldIcon != null)
			{
				mGoldIcon.spriteName = "Gold";
			}
		}

		// This check runs after the branches above, so a zero level or a Consumable hides the
		// level label even where it was just switched on.
		if (pItem.mItemLevel != 0 && !(pItem is Consumable))
		{
			mItemLevel.text = pItem.mItemLevel.ToString();
		}
		else
		{
			mItemLevel.gameObject.SetActive(false);
		}

		

		// The amount and new labels are only ever switched on here; for other items their active
		// state is left unchanged.
		if(pItem as Consumable && mItemAmount != null)
		{
			mItemAmount.gameObject.SetActive(true);
			mItemAmount.text = (((Consumable)pItem).mAmountofConsumables).ToString();
		}

		if (pItem.pending == true)
		{
			mNewIndicator.gameObject.SetActive(true);
		}
		
		mForeground.MakePixelPerfect();
	}



	private void ChangeName(string pName)
	{
		mGoldValue.text = pName;
	}

	public void ShowEquipped()
	{
		mEquipped.gameObject.SetActive(true);
	}

	public void HideEquipped()
	{
		mEquipped.gameObject.SetActive(false);
	}

	/// <summary>
	/// Maps the item type to a base sprite name. Gear names get a quality suffix later, and none
	/// and potion names depend on mItem. Pets and unlisted potion kinds yield an empty string.
	/// </summary>
	private string ItemTypeName(GuiList.ItemType pItemType)
	{
		
		string _ItemType = string.Empty;
		switch(pItemType)
		{
			case GuiList.ItemType.hands:
				_ItemType = "Handschuh";
				break;
			case GuiList.ItemType.legs:
				_ItemType = "Hose";
				break;
			case GuiList.ItemType.feet:
				_ItemType = "Schuh";
				break;
			case GuiList.ItemType.weapon:
				_ItemType = "Schwert";
				break;
			case GuiList.ItemType.shoulder:
				_ItemType = "Schulter";
				break;
			case GuiList.ItemType.breast:
				_ItemType = "Brust";
				break;
			case GuiList.ItemType.head:
				_ItemType = "Kopf";
				break;
			case GuiList.ItemType.none:
				if(mItem.mDiamond)
				{
					_ItemType = "Diamant_Q1";
				}
				else
				{
					_ItemType = "Goldsack";
				}
				break;
			case GuiList.ItemType.potion:
				switch(mItem.GetComponent<Consumable>().mKindOfPotion)
				{
					case GuiContent.PotionHeal1:
						_ItemType = "Heil1";
						break;
					case GuiContent.PotionHeal2:
						_ItemType = "Heil2";
						break;
					case GuiContent.PotionHeal3:
						_ItemType = "Heil3";
						break;
					case GuiContent.PotionEnergy1:
						_ItemType = "AP1";
						break;
					case GuiContent.PotionEnergy2:
						_ItemType = "AP2";
						break;
					case GuiContent.PotionEnergy3:
						_ItemType = "AP3";
						break;
					case GuiContent.PotionMana1:
						_ItemType = "XP1";
						break;
					case GuiContent.PotionMana2:
						_ItemType = "XP2";
						break;
					case GuiContent.PotionMana3:
						_ItemType = "XP3";
						break;
					case GuiContent.PotionGod:
						_ItemType = "Goetter";
						break;
				}
				break;
			case GuiList.ItemType.pet:

				break;
			default:
				break;
		}
		return _ItemType;
	}
	
	private void ChangeItemIcon(GuiList.ItemType pItemType, int pQuality)
	{
		
		string _ItemTypeSprite = ItemTypeName(pItemType);

		if(pItemType != GuiList.ItemType.none && pItemType != GuiList.ItemType.potion)
		{
			// Example: a head item of quality 3 becomes Kopf_Q2; qualities outside 0 to 4 keep the
			// base name with no suffix.
			switch(pQuality)
			{
				case 0:
					_ItemTypeSprite = _ItemTypeSprite + "_Q0";
					break;
				case 1:
					_ItemTypeSprite = _ItemTypeSprite + "_Q0";
					break;
				case 2:
					_ItemTypeSprite = _ItemTypeSprite + "_Q1";
					break;
				case 3:
					_ItemTypeSprite = _ItemTypeSprite + "_Q2";
					break;
				case 4:
					_ItemTypeSprite = _ItemTypeSprite + "_Q3";
					break;
			}
		}
		
		mIcon.spriteName = _ItemTypeSprite;
		mIcon.MakePixelPerfect();
	}

	public Item GetItem()
	{
		return mItem;
	}

	public void SetBground(string pSprite)
	{
		mBackground.spriteName = pSprite;
	}

	public void SetFground(string pSprite)
	{
		mForeground.spriteName = pSprite;
	}

	public void ItemSetsQualityFg()
	{
		// The Q3 frame is set first so that non-Gear items and qualities outside 0 to 4 keep it.
		SetFground(mDesignQ3);

		if (mItem.GetComponent<Gear>())
		{
			Gear _Gear = mItem.GetComponent<Gear>();
			switch (_Gear.GetQuality())
			{
				case 0:
					SetFground(mDesignQ0);
					break;
				case 1:
					SetFground(mDesignQ0);
					break;
				case 2:
					SetFground(mDesignQ1);
					break;
				case 3:
					SetFground(mDesignQ2);
					break;
				case 4:
					SetFground(mDesignQ3);
					break;
			}
		}
	}

	public void ItemSetsColorBg()
	{
		mItemBG.color = GetItemDependantColor();
	}

	public Color GetItemDependantColor()
	{
		// Tint starts at dark gray, each attribute the gear carries adds fixed amounts, and each
		// channel is capped at 1. For example, Staerke, Resistenz and Ruestung give red
		// 0.25+0.40+0.15+0.25=1.05, which is capped to 1.0.
		Color _ColorBG = new Color(0.25f, 0.25f, 0.25f, 1);
		if (mItem.GetComponent<Gear>())
		{
			Gear _Item = mItem.GetComponent<Gear>();

			if (_Item != null && ItemHasAbility(_Item, GuiList.Attrib.Staerke))
			{
				_ColorBG.r += 0.40f;
			}
			if (ItemHasAbility(_Item, GuiList.Attrib.Intelligenz))
			{
				_ColorBG.b += 0.40f;
			}
			if (ItemHasAbility(_Item, GuiList.Attrib.Initiative))
			{
				_ColorBG.g += 0.40f;
			}
			if (ItemHasAbility(_Item, GuiList.Attrib.Ausdauer))
			{
				_ColorBG.r += 0.10f;
				_ColorBG.b += 0.20f;
				_ColorBG.g += 0.10f;
			}
			if (ItemHasAbility(_Item, GuiList.Attrib.Resistenz))
			{
				_ColorBG.r += 0.15f;
				_ColorBG.g += 0.25f;
			}
			if (ItemHasAbility(_Item, GuiList.Attrib.Ruestung))
			{
				_ColorBG.r += 0.25f;
				_ColorBG.b += 0.15f;
			}
			if (ItemHasAbility(_Item, GuiList.Attrib.Schaden))
			{
				_ColorBG.r += 0.15f;
				_ColorBG.b += 0.15f;
				_ColorBG.g += 0.15f;
			}

			if (_ColorBG.r > 1.0f)
			{
				_ColorBG.r = 1.0f;
			}

			if (_ColorBG.g > 1.0f)
			{
				_ColorBG.g = 1.0f;
			}

			if (_ColorBG.b > 1.0f)
			{
				_ColorBG.b = 1.0f;
			}
		}
		return _ColorBG;
	}

	private static bool ItemHasAbility(Gear pGear, GuiList.Attrib pAttrib)
	{
		bool _Has = false;
		// Checks all four attribute slots; an attribute listed in several slots still counts once,
		// so its tint is added only once.
		if (pGear.mAttrib1 == pAttrib || pGear.mAttrib2 == pAttrib || pGear.mAttrib3 == pAttrib || pGear.mAttrib4 == pAttrib)
		{
			_Has = true;
		}
		return _Has;
	}
	

//Ende von Class InvShowCase
}
