using UnityEngine;

/// <summary>
/// Tells the player what is lacking: window 0 gold, 1 diamonds, 2 adventure points.
/// </summary>
public class ShowNoCurrency : MonoBehaviour
{
	public GameObject[] mWindows = new GameObject[3];

	public void ShowWindowForNo(int pCurrency)
	{
		Debug.Log("Not enough of currency " + pCurrency);
		mWindows[pCurrency].SetActive(true);
	}
}
