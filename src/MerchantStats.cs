using UnityEngine;

/// <summary>
/// What a merchant offers: how many gold and diamond items, and of which quality.
/// </summary>
public class MerchantStats : MonoBehaviour
{
	public int mAmountOfGoldItems;
	public int mAmountOfDiamondItems;

	// Weights of the qualities 1 to 4 (the number of attributes a shop item gets).
	public int[] mGoldQualityWeights = new int[4];
	public int[] mDiamondQualityWeights = new int[4];

	public int DetermineGoldQuality()
	{
		return RollQuality(mGoldQualityWeights);
	}

	public int DetermineDiamondQuality()
	{
		return RollQuality(mDiamondQualityWeights);
	}

	// Example: weights 50, 30, 20, 0 give quality 1 for rolls 0-49, 2 for 50-79, 3 for 80-99.
	private int RollQuality(int[] pWeights)
	{
		int tSum = 0;
		foreach (int tWeight in pWeights)
			tSum += tWeight;
		int tRoll = Random.Range(0, tSum);
		for (int i = 0; i < pWeights.Length; i++)
		{
			tRoll -= pWeights[i];
			if (tRoll < 0)
				return i + 1;
		}
		return 1;
	}
}
