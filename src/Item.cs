using UnityEngine;

/// <summary>
/// Loot item; with no Gear on it, its value is gold by level, or diamonds when mDiamond is set.
/// </summary>
public class Item : MonoBehaviour {
	public GuiList.ItemType mItemType;
	public int mItemLevel;
	
	public bool pending;
	
	public int mDiamondValue = 1;
	
	public bool mDiamond;

	/// <summary>
	/// Gets the display name of the item.
	/// </summary>
	/// <returns>The name.</returns>
	public virtual string getName() {
		string name = string.Empty;
		// Plain loot shows only its currency, not its item type.
		if (mDiamond == true)
		{
			name = "Diamant";
		}
		else
		{
			name = "Gold";
		}
		return name;
	}
	
	
	/// <summary>
	/// Gets the type of the item.
	/// </summary>
	/// <returns>The item type.</returns>
	public GuiList.ItemType getItemType() {
		return mItemType;
	}
	
	
	
	/// <summary>
	/// Gets the gold value.
	/// </summary>
	/// <returns>The gold value.</returns>
	public virtual int getGoldValue() {
		// Needs a scene object named GameManager that holds GoldStats; Gear overrides this with a
		// price by quality and level.
		GoldStats gold = GameObject.Find("GameManager").GetComponent<GoldStats>();
		return (int)gold.LootGold(mItemLevel);
	}
	
	/// <summary>
	/// Gets the diamond value.
	/// </summary>
	/// <returns>The diamond value.</returns>
	public int getDiamondValue() {
		return mDiamondValue;
	}
	
	/// <summary>
	/// Gets the Item Type's name.
	/// </summary>
	/// <returns>The type name.</returns>
	/// <param name="pItemType">P item type.</param>
	public string ItemTypeName(GuiList.ItemType pItemType)
	{
		string typeName = string.Empty;
		switch (pItemType)
		{
			case GuiList.ItemType.hands:
				typeName = "Handschuh";// "Gloves";
				break;
			case GuiList.ItemType.legs:
				typeName = "Hose"; // "Leggings";
				break;
			case GuiList.ItemType.feet:
				typeName = "Schuh"; // "Boots";
				break;
			case GuiList.ItemType.weapon:
				typeName = "Schwert"; //"Sword";
				break;
			case GuiList.ItemType.shoulder:
				typeName = "Schulter"; // "Shoulder";
				break;
			case GuiList.ItemType.breast:
				typeName = "Brust"; //"Breast";
				break;
			case GuiList.ItemType.head:
				// Head gear with fewer than two set attributes is named a cap, otherwise a helm; a
				// head item without Gear is always a helm.
				if (GetComponent<Gear>() != null && GetComponent<Gear>().GetQuality() < 2)
				{
					typeName = "Kappe"; //"Cap";
				}
				else
				{
					typeName = "Helm"; // "Helm";	
				}
				break;
			case GuiList.ItemType.gold:
				typeName = "Gold";
				break;
			case GuiList.ItemType.diamond1:
				typeName = "Diamant1"; //"Diamond1";
				break;
			case GuiList.ItemType.diamond2:
				typeName = "Diamant2"; //"Diamond2";
				break;
			case GuiList.ItemType.diamond3:
				typeName = "Diamant3"; //"Diamond3";
				break;
			// Any other type gives an empty name.
			default:
				break;
		}
		return typeName;	
	}
}
