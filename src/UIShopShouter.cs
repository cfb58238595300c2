using UnityEngine;

/// <summary>
/// The merchant's carousel.
/// </summary>
public class UIShopShouter : MonoBehaviour
{
	public void ResetInterface()
	{
		// TODO(issue 7)
	}
}
