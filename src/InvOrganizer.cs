using System.Collections;
using UnityEngine;

/// <summary>
/// Lays out the inventory carousel (object "InventarShouter") and keeps a card centred.
/// </summary>
public class InvOrganizer : MonoBehaviour
{
	public void Organize()
	{
		// TODO(issue 6)
	}

	public void Organize(Item pItem)
	{
		// TODO(issue 6)
	}

	public void Organize(Transform pCentre)
	{
		// TODO(issue 6)
	}

	public void Organize(float pOldX)
	{
		// TODO(issue 6)
	}

	public IEnumerator CenterOnEnd()
	{
		// TODO(issue 6)
		yield break;
	}
}
