using UnityEngine;

/// <summary>
/// Base for equipment that carries up to four attribute slots; a slot holding Leer counts as empty.
/// </summary>
public class Gear : Item {
	public GuiList.Attrib mAttrib1;
	public GuiList.Attrib mAttrib2;
	public GuiList.Attrib mAttrib3;
	public GuiList.Attrib mAttrib4;
	
	public float mAmountFromItems = 61;
	[HideInInspector]
	private float mPossibleItems = 7;
	
	protected GearLoca loca;
	
	
	//Wird von Kindern gestartet
	protected void GearStart() {
		// GearLoca is added only when missing, so a gear object never holds two of them.
		if (!GetComponent<GearLoca>())
			gameObject.AddComponent("GearLoca");
		loca = GetComponent<GearLoca>();
	}
	

	/// <summary>
	/// Gets the quality of the item by it's equiped attributes.
	/// </summary>
	/// <returns>The quality.</returns>
	public int GetQuality()
	{
		int quality = 0;
		if (mAttrib1 != GuiList.Attrib.Leer) quality++;
		if (mAttrib2 != GuiList.Attrib.Leer) quality++;
		if (mAttrib3 != GuiList.Attrib.Leer) quality++;
		if (mAttrib4 != GuiList.Attrib.Leer) quality++;
		return quality;
	}
	
	
	/// <summary>
	/// Gets the amount of all Attributes a item has (with item level).
	/// </summary>
	/// <returns>The attribute amount.</returns>
	public int GetAttribAmount()
	{
		// Every set attribute gives the same amount, the item level; a level 5 item gives 5 per
		// attribute.
		return mItemLevel;
	}
	
	/// <summary>
	/// Has the item the attribute?
	/// </summary>
	/// <returns><c>true</c> if the item has attribute; otherwise, <c>false</c>.</returns>
	/// <param name="pAttrib">P attribute.</param>
	public bool hasAttrib(GuiList.Attrib pAttrib)
	{
		bool found = false;
		// Leer passed in matches any empty slot, so asking about Leer is true whenever fewer than
		// four slots are set.
		if (mAttrib1 == pAttrib || mAttrib2 == pAttrib || mAttrib3 == pAttrib || mAttrib4 == pAttrib) 
			found = true;
		return found;
	}
	
	/// <summary>
	/// Gets the physical attack, how much the item affects to the human character
	/// </summary>
	/// <returns>The attack bonus.</returns>
	public int getAttribBonus(GuiList.Attrib pAttrib)
	{
		int attrib = 0;
		if (hasAttrib(pAttrib)) // Überprüfung ob das Item den gewünschten Attrib besitzt
		{
			// Damage on a weapon is min plus max damage, not the item level; a 3 to 7 weapon gives
			// 10.
			if (pAttrib == GuiList.Attrib.Schaden && GetComponent<Weapon>() != null)
			{
				attrib = GetComponent<Weapon>().minDamage + GetComponent<Weapon>().maxDamage;
			}
			else 
			{
				attrib = GetAttribAmount();
			}
		}
		return attrib;
	}
	
	/// <summary>
	/// Gets the item level.
	/// </summary>
	/// <returns>The item level.</returns>
	public int getItemLevel()
	{
		return mItemLevel;
	}
	
	/// <summary>
	/// Gets the gold value.
	/// </summary>
	/// <returns>The gold value.</returns>
	public override int getGoldValue() 
	{
		// Needs a scene object named GameManager that holds GoldStats.
		GoldStats gold = GameObject.Find("GameManager").GetComponent<GoldStats>();
		return (int)gold.GearPrice(GetQuality(), mItemLevel);
	}
	
	/// <summary>
	/// Gets the name of the gear with the combo: prefix, item type name, postfix
	/// </summary>
	/// <returns>The gear name.</returns>
	public virtual string getGearName()
	{
		string name = string.Empty;
		// Covers a call that comes before GearStart has run.
		if (loca == null)
		{
			if (!GetComponent<GearLoca>())
				loca = gameObject.AddComponent<GearLoca>();
			else
				loca = GetComponent<GearLoca>();
		}
		// Prefix, type and postfix are localized one by one and joined; a zero prefix or postfix
		// number gives an empty string that is still passed to Loca.
		name = loca.Loca(getPrefix(PreNumber()));
		name += loca.Loca(ItemTypeName(mItemType));
		name += loca.Loca(getPostfix(PostNumber()));
		
		return name;
	}
	
	public override string getName()
	{
		// The game object is renamed each time the name is read.
		gameObject.name = getGearName();
		return getGearName();
	}
	
	
	/// <summary>
	/// Gets the name of the gear prefix, by Pre Number (main attrib number by strenght, endurance, intelligence)
	/// </summary>
	/// <returns>The prefix.</returns>
	/// <param name="pNumber">P number.</param>
	public virtual string getPrefix(int pNumber)
	{
		string prefix = string.Empty;
		
		if (mItemType == GuiList.ItemType.weapon)
		{
			// The prefix number is the count of set slots, so it lies from 0 to 4 and 0 gives no
			// prefix.
			switch (pNumber)
			{
			case 1:
				prefix = "Eisen"; //"Iron";
				break;
			case 2:
				prefix = "Silber"; //"Silver";
				break;
			case 3:
				prefix = "Elfen"; //"Elven";
				break;
			case 4:
				prefix = "Mithril"; //"Mithril";
				break;
			default:
				break;
			}
		}
		else
		{
			switch (pNumber)
			{
			case 1:
				prefix = "Leder"; //"Leather";
				break;
			case 2:
				prefix = "Ketten"; //"Chain";
				break;
			case 3:
				prefix = "Zwergen"; //"Dwarven";
				break;
			case 4:
				prefix = "Mithril"; //"Mithril";
				break;
			default:
				break;
			}
		}
		return prefix;
	}
	
	/// <summary>
	/// Gets the name of the gear posttfix, by post number.
	/// </summary>
	/// <returns>The postfix.</returns>
	/// <param name="pNumber">P number.</param>
	string getPostfix(int pNumber)
	{
		string postfix = string.Empty;
		// The postfix number is a sum of bit values 1, 2 and 4, so it lies from 0 to 7; 0 means
		// none of the three attributes and gives no postfix.
		switch (pNumber)
		{
			case 1:
				postfix = " des Loewen"; //" of the Lion";
				break;
			case 2:
				postfix = " des Raben"; // "of the Raven";
				break;
			case 3:
				postfix = " des Gorillas"; //"of the Gorilla";
				break;
			case 4:
				postfix = " des Ochsen"; // "of the Ox";
				break;
			case 5:
				postfix = " des Baeren"; // "of the Bear";
				break;
			case 6:
				postfix = " des Tigers"; // "of the Tiger";
				break;
			case 7:
				postfix = " des Drachen"; // "of the Dragon";
				break;
			default:
				break;
		}
		return postfix;
	}
	
	/// <summary>
	/// Counts the attributes that are set, used to pick the prefix.
	/// </summary>
	/// <returns>The number.</returns>
	int PreNumber()
	{
		int preNumber = 0;
		if (mAttrib1 != GuiList.Attrib.Leer) preNumber++;
		if (mAttrib2 != GuiList.Attrib.Leer) preNumber++;
		if (mAttrib3 != GuiList.Attrib.Leer) preNumber++;
		if (mAttrib4 != GuiList.Attrib.Leer) preNumber++;
		return preNumber;
	}
	
	/// <summary>
	/// Combines strength (1), intelligence (2) and endurance (4) into the postfix number.
	/// </summary>
	/// <returns>The number.</returns>
	int PostNumber()
	{
		int postNumber = 0;
		// Each attribute adds its bit once, even when it fills several slots; strength and
		// endurance give 1 + 4 = 5.
		if (mAttrib1 == GuiList.Attrib.Staerke || mAttrib2 == GuiList.Attrib.Staerke || mAttrib3 == GuiList.Attrib.Staerke || mAttrib4 == GuiList.Attrib.Staerke)
		{
			postNumber = postNumber + 1;
		}
		if (mAttrib1 == GuiList.Attrib.Intelligenz || mAttrib2 == GuiList.Attrib.Intelligenz || mAttrib3 == GuiList.Attrib.Intelligenz || mAttrib4 == GuiList.Attrib.Intelligenz)
		{
			postNumber = postNumber + 2;
		}
		if (mAttrib1 == GuiList.Attrib.Ausdauer || mAttrib2 == GuiList.Attrib.Ausdauer || mAttrib3 == GuiList.Attrib.Ausdauer || mAttrib4 == GuiList.Attrib.Ausdauer)
		{
			postNumber = postNumber + 4;
		}
		return postNumber;
	}
}
