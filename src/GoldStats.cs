using UnityEngine;

/// <summary>
/// Prices of loot, gear, potions, skills and slots (on the GameManager object).
/// </summary>
public class GoldStats : MonoBehaviour
{
	public float mDiamondPriceInvSlot;
	public float mDiamondPriceSkillSlot;

	// A gold drop: 10 at level 1, 5 more per level.
	public float LootGold(int pLevel) { return 5 + 5 * pLevel; }
	// Gear: 20 per attribute and item level.
	public float GearPrice(int pQuality, int pLevel) { return 20 * pQuality * pLevel; }
	// TODO(issue 5) every price below returns 0 for now
	public float GetSellPrice(int pValue) { return 0; }
	public float PrizeToDiamond(int pValue) { return 0; }
	public float GetInsurancePrice() { return 0; }
	public float StandardSkillGold() { return 0; }
	public float DiamondPriceSkill() { return 0; }
	public float PotionHP1Price() { return 0; }
	public float PotionHP2Price() { return 0; }
	public float PotionHP3Price() { return 0; }
	public float PotionAP1Price() { return 0; }
	public float PotionAP2Price() { return 0; }
	public float PotionAP3Price() { return 0; }
	public float PotionMana1Price() { return 0; }
	public float PotionMana2Price() { return 0; }
	public float PotionMana3Price() { return 0; }
	public float PotionGodPrice() { return 0; }
}
