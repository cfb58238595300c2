using UnityEngine;

/// <summary>
/// The loot screen; the Item of mShowcase is the loot.
/// </summary>
public class LootManager : MonoBehaviour
{
	public InvShowcase mShowcase;
	// TODO(issue 5) roll the loot and show it in mShowcase
}
