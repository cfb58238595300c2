/// <summary>
/// Shared enums of the GUI: attributes, button functions, dungeons, item types and sounds.
/// </summary>
public static class GuiList {

	// Leer and none are the same empty slot: ShopOrganizer writes none, Gear reads Leer.
	public enum Attrib { none, Staerke, Intelligenz, Initiative, Ausdauer, Ruestung, Resistenz, Schaden, Leer = none }

	public enum ButtonFunction { None, Equip, Unequip, Sell, Upgrade, BuyInv, EvolutionAccept, EvolutionDecline }

	// Values are the indices of GameManager.dungeons; none marks no dungeon chosen.
	public enum Dungeon { wood, cave, tower, none }

	// Gear types lie below potion (9), which SaveManager relies on.
	public enum ItemType { none, weapon, head, shoulder, breast, hands, legs, feet, pet, potion, gold, diamond1, diamond2, diamond3, all }

	public enum GUISound { click, adventure, fight, equip, equipSword, buy, sell, nogold, drink, achievement }
}
