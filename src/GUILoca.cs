using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of the GUI. Holds the one text table (Resources/Loca.txt: key, Deutsch, English) that
/// every *Loca component reads; a key without text gives the key itself.
/// </summary>
public class GUILoca : MonoBehaviour {

	public enum GuiContent {
		AttributeArmor, AttributeArmorDesc, AttributeDamage, AttributeDamageDesc,
		AttributeEndurance, AttributeEnduranceDesc, AttributeInitiative, AttributeInitiativeDesc,
		AttributeIntelligence, AttributeIntelligenceDesc, AttributeResistance, AttributeResistanceDesc,
		AttributeStrength, AttributeStrengthDesc, BonusAP, BonusAPTitle,
		GeneralCancel, GeneralDiscard, GeneralSell, GoldCurrency,
		ItemEquipped, ItemThrow, ItemsGot, ItemsLost, ItemsSecured, LeaveDungeon,
		MapDescCata, MapDescCave, MapDescCity, MapDescWood, MapNameCata, MapNameCave, MapNameCity, MapNameWood,
		NotEnoughLevel, NotEnoughLevelDesc,
		PotionEnergy1, PotionEnergy2, PotionEnergy3, PotionGod, PotionHeal1, PotionHeal2, PotionHeal3,
		PotionMana1, PotionMana2, PotionMana3,
		StatsBestHeadLine, StatsBosses, StatsGold, StatsHeadline, StatsLevels,
		Treasure, Victorious, YouAreDead, YouAreVictorious, YouRetreated
	}

	// key -> { Deutsch, English }, loaded once for all components.
	private static Dictionary<string, string[]> mTable;

	public string Loca(string pKey) {
		return Text(pKey);
	}

	public string LocaGui(GuiContent pContent) {
		return Text(pContent.ToString());
	}

	/// <summary>
	/// The key's text in the manager's language: German for Deutsch, English for all others.
	/// </summary>
	public static string Text(string pKey) {
		if (pKey == null)
			return pKey;
		if (mTable == null)
			LoadTable();
		string[] tRow;
		if (!mTable.TryGetValue(pKey, out tRow))
			return pKey;
		GameManager tManager = GameManager.Instance();
		string tText = (tManager != null && tManager.language == GameManager.Language.Deutsch) ? tRow[0] : tRow[1];
		return string.IsNullOrEmpty(tText) ? pKey : tText;
	}

	private static void LoadTable() {
		mTable = new Dictionary<string, string[]>();
		TextAsset tAsset = Resources.Load("Loca", typeof(TextAsset)) as TextAsset;
		if (tAsset == null) {
			Debug.LogWarning("Loca table not found, texts stay keys");
			return;
		}
		foreach (string tLine in tAsset.text.Split('\n')) {
			string[] tCells = tLine.TrimEnd('\r').Split('\t');
			if (tCells.Length < 2 || tCells[0].StartsWith("#"))
				continue;
			mTable[tCells[0]] = new string[] { tCells[1], tCells.Length > 2 ? tCells[2] : string.Empty };
		}
	}
}
