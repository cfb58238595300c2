using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchInvTests : GameTest
{
	readonly ITestOutputHelper o;
	public ScratchInvTests(ITestOutputHelper o) { this.o = o; }

	static Player MakePlayer()
	{
		GameObject go = new GameObject("P");
		go.SetActive(false);
		go.AddComponent<Equipment>();
		go.AddComponent<Animation>();
		Player p = go.AddComponent<Player>();
		p.endurance = 5; p.strength = 3; p.intelligence = 2; p.initiative = 4; p.level = 3;
		GameObject gear = new GameObject("Gear");
		gear.transform.parent = go.transform;
		p.mInventory = gear.transform;
		go.SetActive(true);
		return p;
	}

	[Fact]
	public void Scratch()
	{
		var log = new System.IO.StringWriter();
		Driver.Log = log;
		Boot();
		GameManager gm = GameManager.Instance();
		Player p = MakePlayer();
		gm.Player = p;
		p.GiveManager(gm);
		Driver.Step();
		Gear cap = new GameObject("cap").AddComponent<Gear>();
		cap.mItemType = GuiList.ItemType.head; cap.mItemLevel = 2; cap.mAttrib1 = GuiList.Attrib.Ausdauer;
		cap.transform.parent = p.mInventory;
		Weapon w = new GameObject("w").AddComponent<Weapon>();
		w.mItemType = GuiList.ItemType.weapon; w.mItemLevel = 1; w.minDamage = 2; w.maxDamage = 4; w.mAttrib1 = GuiList.Attrib.Schaden;
		w.transform.parent = p.mInventory;
		Consumable c = new GameObject("pot").AddComponent<Consumable>();
		c.mItemType = GuiList.ItemType.potion; c.mKindOfPotion = GUILoca.GuiContent.PotionHeal1; c.mUseEffect = Consumable.UseEffect.plusHP; c.mAmountInPercent = 20; c.mAmountofConsumables = 2;
		c.transform.parent = p.mInventory;
		p.InitializeHitPoints();
		gm.ShowInventoryGUI();
		Driver.Advance(0.5f);
		o.WriteLine(NGUIDriver.Render());
		Click("Inventory(Clone)/ScrollView/InventarShouter/Card1");
		Click("Inventory(Clone)/Equip");
		o.WriteLine("HP " + p.HPNow + "/" + p.GetMaxHP());
		o.WriteLine(NGUIDriver.Render());
		Click("Inventory(Clone)/Sell");
		o.WriteLine(NGUIDriver.Render());
		Click("Inventory(Clone)/SellIfEquipped/Yes");
		o.WriteLine("HP " + p.HPNow + "/" + p.GetMaxHP());
		o.WriteLine(NGUIDriver.Render());
		Click("Inventory(Clone)/MoreSlots");
		o.WriteLine(NGUIDriver.Render());
		foreach (string l in log.ToString().Split((char)10)) if (!l.StartsWith("Error") && !l.StartsWith("   at")) o.WriteLine(l);
		foreach (string e in Driver.Errors) if (!e.Contains("SequentialEventManager")) o.WriteLine("ERR " + e);
	}
}
