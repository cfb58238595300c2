using UnityEngine;

/// <summary>
/// The merchant's carousel.
/// </summary>
public class UIShopShouter : MonoBehaviour
{
	/// <summary>
	/// Called when a filter leaves the row empty: the row goes back to its start and centres on
	/// nothing.
	/// </summary>
	public void ResetInterface()
	{
		Debug.Log("Nothing to show in the shop row, resetting it");
		NGUITools.FindInParents<UIResetPos>(gameObject).ResetToStartPos();
		GetComponent<UICenterOnChild>().CenterOn(null);
	}
}
