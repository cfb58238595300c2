using UnityEngine;

/// <summary>
/// Asks before an item is sold or thrown away, in the SellIfEquipped window.
/// </summary>
public class IsEquippedSell : MonoBehaviour
{
	public SellIfEquipped mWindow;

	public void AskFor(Item pItem, bool pThrow)
	{
		mWindow.ItemIsEquipped(pItem, pThrow);
	}
}
