using UnityEngine;

/// <summary>
/// What a merchant offers: how many gold and diamond items, and of which quality.
/// </summary>
public class MerchantStats : MonoBehaviour
{
	public int mAmountOfGoldItems;
	public int mAmountOfDiamondItems;

	public int DetermineGoldQuality()
	{
		// TODO(issue 5)
		return 0;
	}

	public int DetermineDiamondQuality()
	{
		// TODO(issue 5)
		return 0;
	}
}
