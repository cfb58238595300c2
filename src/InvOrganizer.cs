using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out the inventory carousel (object "InventarShouter") and keeps a card centred: a card per
/// item of the player, gear by slot first, then pets and potions, then empty cards up to the
/// player's slots. A type marked in the slot handler shows only the items of that type.
/// </summary>
public class InvOrganizer : MonoBehaviour
{
	public GameManager mGameManager;
	public InvShowcase mPShowcase;
	public UIInvSlotHandler mSlotHandler;
	public string mEmptyIcon = "Leer";

	private Player mPlayer;

	// The order of the cards in the row.
	private static readonly GuiList.ItemType[] mOrder = {
		GuiList.ItemType.weapon, GuiList.ItemType.head, GuiList.ItemType.shoulder, GuiList.ItemType.breast,
		GuiList.ItemType.hands, GuiList.ItemType.legs, GuiList.ItemType.feet, GuiList.ItemType.pet, GuiList.ItemType.potion };

	public void OnEnable()
	{
		if (mGameManager == null)
		{
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		mPlayer = mGameManager.Player;
		Organize();

		// Set by MoreInvSlots, so the new empty slots are in view.
		if (mGameManager.FocusOnEnd)
		{
			mGameManager.FocusOnEnd = false;
			StartCoroutine(CenterOnEnd());
		}
	}

	public void Organize()
	{
		Build();
		NGUITools.FindInParents<UIResetPos>(this.gameObject).ResetToStartPos();
		CenterOnItem(0);
	}

	/// <summary>
	/// Rebuilds the row and centres the card of pItem, e.g. the gear that was just equipped.
	/// </summary>
	public void Organize(Item pItem)
	{
		Build();
		foreach (InvShowcase tCard in GetComponentsInChildren<InvShowcase>())
		{
			if (tCard.Item == pItem)
			{
				CenterOn(tCard.transform);
				return;
			}
		}
		CenterOnItem(0);
	}

	public void Organize(Transform pCentre)
	{
		// Read before the rebuild takes the old card out of the row.
		Organize(pCentre.localPosition.x);
	}

	/// <summary>
	/// Rebuilds the row and centres the card nearest to pOldX, the place of the card acted on.
	/// </summary>
	public void Organize(float pOldX)
	{
		Build();
		CenterOnItem(pOldX);
	}

	public IEnumerator CenterOnEnd()
	{
		// Lets the row that is being shown be built first.
		yield return new WaitForSeconds(0.1f);
		List<Transform> tCards = NGUITools.FindInParents<UIGrid>(this.gameObject).GetChildList();
		if (tCards.Count > 0)
		{
			CenterOn(tCards[tCards.Count - 1]);
		}
	}

	private void Build()
	{
		foreach (Showcase tOld in GetComponentsInChildren<Showcase>())
		{
			NGUITools.Destroy(tOld.gameObject);
		}

		Item[] tItems = mPlayer.ShowInventory();
		GuiList.ItemType tFilter = mSlotHandler != null ? mSlotHandler.mActiveType : GuiList.ItemType.none;
		foreach (GuiList.ItemType tType in mOrder)
		{
			if (tFilter != GuiList.ItemType.none && tFilter != tType)
				continue;
			foreach (Item tItem in tItems)
			{
				if (tItem.getItemType() == tType)
				{
					InvShowcase tCard = AddCard();
					tCard.SetItem(tItem);
					if (mPlayer.IsEpuipped(tItem))
						tCard.ShowEquipped();
					else
						tCard.HideEquipped();
				}
			}
		}

		// Every item takes one slot, equipped gear and potion stacks included (Player.HasInvSpace).
		for (int i = tItems.Length; i < mPlayer.mMaxInvSlots; i++)
		{
			InvShowcase tEmpty = AddCard();
			tEmpty.MakeEnd(true);
			tEmpty.SetIcon(mEmptyIcon);
		}

		// At once, so the positions read after this are the new ones.
		NGUITools.FindInParents<UIGrid>(this.gameObject).Reposition();
	}

	private InvShowcase AddCard()
	{
		GameObject tCard = NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
		// Numbered, so each card has a path of its own.
		tCard.name = "Card" + (transform.childCount - 1);
		return tCard.GetComponent<InvShowcase>();
	}

	/// <summary>
	/// Centres the card whose x is nearest to pCentreX.
	/// </summary>
	private void CenterOnItem(float pCentreX)
	{
		Transform tBest = null;
		foreach (Transform tCard in NGUITools.FindInParents<UIGrid>(this.gameObject).GetChildList())
		{
			if (tBest == null || Mathf.Abs(tCard.localPosition.x - pCentreX) < Mathf.Abs(tBest.localPosition.x - pCentreX))
				tBest = tCard;
		}
		if (tBest != null)
		{
			CenterOn(tBest);
		}
	}

	private void CenterOn(Transform pCard)
	{
		Debug.Log("Inventory centres on " + pCard.name);
		NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(pCard);
	}
}
