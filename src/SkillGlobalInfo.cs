using UnityEngine;

/// <summary>
/// What all skills share (on the GameManager object): the adventure point prices. Upgrading costs
/// mUpgradePrices[level] times the tier (One = 1), learning an evolution mLearnPrices[tier].
/// </summary>
public class SkillGlobalInfo : MonoBehaviour
{
	public int[] mUpgradePrices = new int[0];
	public int[] mLearnPrices = new int[0];
}
