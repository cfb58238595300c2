using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	static T MakeGear<T>(GuiList.ItemType pType, int pLevel, params GuiList.Attrib[] pAttribs) where T : Gear
	{
		T tGear = new GameObject("Gear").AddComponent<T>();
		tGear.mItemType = pType;
		tGear.mItemLevel = pLevel;
		if (pAttribs.Length > 0) tGear.mAttrib1 = pAttribs[0];
		if (pAttribs.Length > 1) tGear.mAttrib2 = pAttribs[1];
		if (pAttribs.Length > 2) tGear.mAttrib3 = pAttribs[2];
		if (pAttribs.Length > 3) tGear.mAttrib4 = pAttribs[3];
		return tGear;
	}

	[Fact]
	public void EquipmentSumsTheAttributesOfWhatIsEquippedSlotBySlot()
	{
		Equipment tEq = Make<Equipment>();
		Gear tCap = MakeGear<Gear>(GuiList.ItemType.head, 3, GuiList.Attrib.Ausdauer, GuiList.Attrib.Staerke);
		Gear tBoots = MakeGear<Gear>(GuiList.ItemType.feet, 2, GuiList.Attrib.Ausdauer);
		Weapon tSword = MakeGear<Weapon>(GuiList.ItemType.weapon, 1, GuiList.Attrib.Schaden, GuiList.Attrib.Ausdauer);
		tSword.minDamage = 3;
		tSword.maxDamage = 7;
		Pet tPet = MakeGear<Pet>(GuiList.ItemType.pet, 4, GuiList.Attrib.Initiative);

		tEq.EquipGear(tCap);
		tEq.EquipGear(tBoots);
		tEq.EquipGear(tSword);
		tEq.EquipGear(tPet);
		Assert.Same(tSword, tEq.WeaponSlot);
		Assert.Same(tSword, tEq.weaponSlot);
		Assert.Same(tPet, tEq.PetSlot);
		// Each set attribute gives the item level; damage on a weapon gives min plus max.
		Assert.Equal(3 + 2 + 1, tEq.AttribAdjustment(GuiList.Attrib.Ausdauer));
		Assert.Equal(3, tEq.AttribAdjustment(GuiList.Attrib.Staerke));
		Assert.Equal(10, tEq.AttribAdjustment(GuiList.Attrib.Schaden));
		Assert.Equal(4, tEq.AttribAdjustment(GuiList.Attrib.Initiative));
		Assert.Equal(0, tEq.AttribAdjustment(GuiList.Attrib.Ruestung));

		// A second head item takes the slot of the first.
		Gear tHelm = MakeGear<Gear>(GuiList.ItemType.head, 5, GuiList.Attrib.Ruestung);
		tEq.EquipGear(tHelm);
		Assert.False(tEq.IsEquipped(tCap));
		Assert.True(tEq.IsEquipped(tHelm));
		Assert.Equal(5, tEq.AttribAdjustment(GuiList.Attrib.Ruestung));
		Assert.Equal(2 + 1, tEq.AttribAdjustment(GuiList.Attrib.Ausdauer));

		tEq.UnEquipSlot(GuiList.ItemType.weapon);
		Assert.Null(tEq.WeaponSlot);
		Assert.False(tEq.IsEquipped(tSword));
		Assert.Equal(0, tEq.AttribAdjustment(GuiList.Attrib.Schaden));
		Assert.True(tEq.IsEquipped(tBoots));
	}

	[Fact]
	public void WeaponDamageStaysInItsRange()
	{
		Weapon tSword = MakeGear<Weapon>(GuiList.ItemType.weapon, 1);
		tSword.minDamage = 2;
		tSword.maxDamage = 4;
		bool tMin = false, tMax = false;
		for (int i = 0; i < 200; i++)
		{
			int tDamage = tSword.Damage();
			Assert.InRange(tDamage, 2, 4);
			tMin |= tDamage == 2;
			tMax |= tDamage == 4;
		}
		Assert.True(tMin && tMax, "both ends of the range are rolled");

		tSword.SetDamageRange(6);
		Assert.Equal(6, tSword.minDamage);
		Assert.Equal(12, tSword.maxDamage);
	}

	[Fact]
	public void GearIsNamedAndRatedByItsAttributes()
	{
		Gear tCap = MakeGear<Gear>(GuiList.ItemType.head, 1, GuiList.Attrib.Ausdauer);
		Assert.Equal(1, tCap.GetQuality());
		Assert.Equal("Leather Cap of the Ox", tCap.getName());
		Assert.Equal("Leather Cap of the Ox", tCap.gameObject.name);

		// Two set attributes or more make a head item a helm; strength, intelligence and
		// endurance together are the dragon.
		Gear tHelm = MakeGear<Gear>(GuiList.ItemType.head, 1, GuiList.Attrib.Staerke, GuiList.Attrib.Intelligenz, GuiList.Attrib.Ausdauer);
		Assert.Equal(3, tHelm.GetQuality());
		Assert.Equal("Dwarven Helm of the Dragon", tHelm.getName());

		Weapon tSword = MakeGear<Weapon>(GuiList.ItemType.weapon, 1, GuiList.Attrib.Schaden, GuiList.Attrib.Staerke);
		Assert.Equal("Silver Sword of the Lion", tSword.getName());

		// Attributes outside the three named ones give no postfix; an empty item no prefix.
		Gear tBoots = MakeGear<Gear>(GuiList.ItemType.feet, 1, GuiList.Attrib.Ruestung, GuiList.Attrib.Resistenz, GuiList.Attrib.Initiative, GuiList.Attrib.Schaden);
		Assert.Equal(4, tBoots.GetQuality());
		Assert.Equal("Mithril Boots", tBoots.getName());
		Gear tPlain = MakeGear<Gear>(GuiList.ItemType.hands, 1);
		Assert.Equal(0, tPlain.GetQuality());
		Assert.Equal("Gloves", tPlain.getName());
	}
}
