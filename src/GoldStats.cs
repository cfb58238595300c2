using UnityEngine;

/// <summary>
/// Prices of loot, gear, potions, skills and slots (on the GameManager object).
/// </summary>
public class GoldStats : MonoBehaviour
{
	public float mDiamondPriceInvSlot;
	public float mDiamondPriceSkillSlot;

	public float mLootGoldBase;
	public float mLootGoldPerLevel;
	public float mGearPrice;
	public float mSellFactor;
	public int mGoldPerDiamond = 1;
	public float mInsurancePrice;
	public float mStandardSkillGold;
	public float mDiamondPriceSkill;
	public float[] mPotionPrices = new float[10];

	// A gold pile of a loot level.
	public float LootGold(int pLevel)
	{
		return mLootGoldBase + mLootGoldPerLevel * pLevel;
	}

	// mGearPrice for each attribute (quality) and item level. Example: 20, quality 3, level 2
	// gives 120.
	public float GearPrice(int pQuality, int pLevel)
	{
		return mGearPrice * pQuality * pLevel;
	}

	public float GetSellPrice(int pValue)
	{
		return pValue * mSellFactor;
	}

	// Gold to diamonds, rounded up, so anything with a price costs at least one diamond.
	public float PrizeToDiamond(int pValue)
	{
		return (pValue + mGoldPerDiamond - 1) / mGoldPerDiamond;
	}

	public float GetInsurancePrice() { return mInsurancePrice; }
	public float StandardSkillGold() { return mStandardSkillGold; }
	public float DiamondPriceSkill() { return mDiamondPriceSkill; }

	// mPotionPrices: HP1-3, AP1-3, Mana1-3, God.
	public float PotionHP1Price() { return mPotionPrices[0]; }
	public float PotionHP2Price() { return mPotionPrices[1]; }
	public float PotionHP3Price() { return mPotionPrices[2]; }
	public float PotionAP1Price() { return mPotionPrices[3]; }
	public float PotionAP2Price() { return mPotionPrices[4]; }
	public float PotionAP3Price() { return mPotionPrices[5]; }
	public float PotionMana1Price() { return mPotionPrices[6]; }
	public float PotionMana2Price() { return mPotionPrices[7]; }
	public float PotionMana3Price() { return mPotionPrices[8]; }
	public float PotionGodPrice() { return mPotionPrices[9]; }
}
