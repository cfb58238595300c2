/*
 * Holds a fighter's gear, one piece per slot. EquipGear and UnEquipSlot both go through SetSlot,
 * which picks the slot from the item type, so equipping replaces whatever that slot held.
 * IsEquipped and AttribAdjustment walk Slots(), which gathers all eight fields, the weapon
 * included.
 */
using UnityEngine;

/// <summary>
/// The eight gear slots of a fighter; gear goes into the slot of its item type.
/// </summary>
public class Equipment : MonoBehaviour
{
	public Weapon weaponSlot;
	public Gear ChestSlot;
	public Gear FootSlot;
	public Gear HeadSlot;
	public Gear LegsSlot;
	public Gear ShoulderSlot;
	public Gear HandsSlot;
	public Gear PetSlot;

	public Weapon WeaponSlot
	{
		get { return weaponSlot; }
		set { weaponSlot = value; }
	}

	public void EquipGear(Gear pGear)
	{
		SetSlot(pGear.mItemType, pGear);
	}

	public void UnEquipSlot(GuiList.ItemType pItemType)
	{
		SetSlot(pItemType, null);
	}

	public bool IsEquipped(Item pItem)
	{
		foreach (Gear tGear in Slots())
		{
			// This matches only that exact object, not another item of the same kind.
			if (tGear != null && tGear == pItem)
				return true;
		}
		return false;
	}

	public int AttribAdjustment(GuiList.Attrib pAttrib)
	{
		int tSum = 0;
		foreach (Gear tGear in Slots())
		{
			// Empty slots add nothing, so with every slot empty the sum is 0.
			if (tGear != null)
				tSum += tGear.getAttribBonus(pAttrib);
		}
		return tSum;
	}

	private Gear[] Slots()
	{
		return new Gear[] { weaponSlot, ChestSlot, FootSlot, HeadSlot, LegsSlot, ShoulderSlot, HandsSlot, PetSlot };
	}

	private void SetSlot(GuiList.ItemType pItemType, Gear pGear)
	{
		switch (pItemType)
		{
			// Gear that is not a Weapon empties the weapon slot, because the cast yields null.
			case GuiList.ItemType.weapon: weaponSlot = pGear as Weapon; break;
			case GuiList.ItemType.head: HeadSlot = pGear; break;
			case GuiList.ItemType.shoulder: ShoulderSlot = pGear; break;
			case GuiList.ItemType.breast: ChestSlot = pGear; break;
			case GuiList.ItemType.hands: HandsSlot = pGear; break;
			case GuiList.ItemType.legs: LegsSlot = pGear; break;
			case GuiList.ItemType.feet: FootSlot = pGear; break;
			case GuiList.ItemType.pet: PetSlot = pGear; break;
			// An item type without a slot changes no slot and only logs the warning.
			default: Debug.LogWarning("No equipment slot for item type " + pItemType); break;
		}
	}
}
