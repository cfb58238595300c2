/*
 * Builds the inventory grid after a dungeon run and settles the run's pending items. OnEnable
 * clears the profile's saved active-dungeon keys, fetches the GameManager and player, and fills
 * the grid. It then secures pending items after a retreat or victory, or loses them otherwise,
 * resets hit and mana points, and saves. Organize and OrganizeOnly both wipe every Showcase child,
 * then clone mPShowcase once per pending item of the wanted types. NextItem and PrevItem step 300
 * units from the centered tile.
 */
using System;
using UnityEngine;

public class InvOrganizerEnd : MonoBehaviour
{
	private GameManager mGameManager;
	private Player mPlayer;
	private Vector3 mStartPos;
	/// <summary>
	/// None means the full listing from Organize; any other value is the single type OrganizeOnly
	/// last showed, which ReOrganize uses to rebuild the same view.
	/// </summary>
	private GuiList.ItemType mDisplayedType;
	public InvShowcase mPShowcase;
	public String mBackground;
	public String mBackgroundHighlighted;
	public Item mItemToFocus;

	void Start()
	{
	}

	public void OnEnable()
	{
		// The three keys are removed together, and only when the ActiveDungeon key exists for this
		// profile.
		if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "ActiveDungeon"))
		{
			Debug.LogWarning("Deleting Dungeon Progress from Save File");
			PlayerPrefs.DeleteKey("Profile" + GameManager.profile + "ActiveDungeon");
			PlayerPrefs.DeleteKey ("Profile" + GameManager.profile + "ActiveDungeonLevel");
			PlayerPrefs.DeleteKey ("Profile" + GameManager.profile + "ActiveDungeonSpawnIndex");
		}


		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		mPlayer = mGameManager.Player;

		// Organize runs before the pending items are secured or lost, so the grid is built while
		// those items still carry their pending flag.
		Organize();

		if (mGameManager.PlayerRetreated || mGameManager.PlayerVictorious)
		{
			mGameManager.player.SecurePendingItems();
		}
		else
		{
			mGameManager.player.LosePendingItems();
		}

		mGameManager.player.InitializeHitPoints();
		mGameManager.player.InitializeManaPoints();

		mGameManager.saver.SavePlayer();
		mGameManager.saver.SavePlayerItems();
	}

	public void SetPlayer(Player pPlayer)
	{
		mPlayer = pPlayer;
	}

	public Player GetPlayer()
	{
		return mPlayer;
	}

	public void ReOrganize()
	{
		if(mDisplayedType == GuiList.ItemType.none)
		{
			Organize();
		}
		else
		{
			OrganizeOnly(mDisplayedType);
		}
	}

	public void Organize()
	{
		RemoveInvShowcase();

		AddInvShowcaseGear(GuiList.ItemType.weapon);
		AddInvShowcaseGear(GuiList.ItemType.head);
		AddInvShowcaseGear(GuiList.ItemType.shoulder);
		AddInvShowcaseGear(GuiList.ItemType.breast);
		AddInvShowcaseGear(GuiList.ItemType.hands);
		AddInvShowcaseGear(GuiList.ItemType.legs);
		AddInvShowcaseGear(GuiList.ItemType.feet);
		AddInvShowcase(GuiList.ItemType.pet);
		AddInvShowcase(GuiList.ItemType.potion);

		// Unlike OrganizeOnly, the full listing repositions the grid at once instead of waiting
		// for the repositionNow flag set during removal.
		mDisplayedType = GuiList.ItemType.none;
		NGUITools.FindInParents<UIGrid>(this.gameObject).Reposition();
		NGUITools.FindInParents<UIResetPos>(this.gameObject).ResetToStartPos();
	}

	public void OrganizeOnly(GuiList.ItemType pItemType)
	{
		RemoveInvShowcase();

		// The seven gear slots take the gear path so their tiles get equipped markers; pets,
		// potions and any other type take the plain path.
		if(pItemType == GuiList.ItemType.breast ||
			pItemType == GuiList.ItemType.feet ||
			pItemType == GuiList.ItemType.hands ||
			pItemType == GuiList.ItemType.head ||
			pItemType == GuiList.ItemType.legs ||
			pItemType == GuiList.ItemType.shoulder ||
			pItemType == GuiList.ItemType.weapon)
		{
			AddInvShowcaseGear(pItemType);
		}
		else
		{
			AddInvShowcase(pItemType);
		}

		NGUITools.FindInParents<UIResetPos>(this.gameObject).ResetToStartPos();
		mDisplayedType = pItemType;
	}

	private void RemoveInvShowcase()
	{
		Showcase[] Children = GetComponentsInChildren<Showcase>();
		foreach(Showcase Child in Children)
		{
			NGUITools.Destroy(Child.gameObject);
		}
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow = true;
	}

	private void AddInvShowcase(GuiList.ItemType pItemType)
	{
		Item[] items = null;

		
		if (mPlayer != null)
		{
			items = mPlayer.ShowInventory();
		}
		
		foreach (Item item in items)
		{
			// Only items whose type matches and whose pending flag is set get a tile, each a fresh
			// child cloned from mPShowcase.
			if (item.getItemType() == pItemType && item.pending == true)
			{
				GameObject newInvShowcase = NGUITools.AddChild(gameObject, mPShowcase.gameObject);
				InvShowcase myShowcase = newInvShowcase.GetComponent<InvShowcase>();
				myShowcase.SetItem(item);
				NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow = true;
			}
		}
	}

	private void AddInvShowcaseGear(GuiList.ItemType pItemType)
	{
		Gear[] items = null;


		if (mPlayer != null)
		{
			items = mPlayer.ShowGearInventory();
		}

		foreach (Gear item in items)
		{
			if (item.getItemType() == pItemType && item.pending == true)
			{
				GameObject newInvShowcase = NGUITools.AddChild(gameObject, mPShowcase.gameObject);
				InvShowcase myShowcase = newInvShowcase.GetComponent<InvShowcase>();
				myShowcase.SetItem(item);



				// Equipped state is asked of the player per item, so the marker reflects the
				// loadout at the moment the grid is built.
				if (mPlayer.IsEpuipped(item))
				{
					myShowcase.ShowEquipped();
				}
				else
				{
					myShowcase.HideEquipped();
				}

				NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow = true;
			}
		}
	}

	public void FocusOn(Item pItem)
	{
	}


	public void NextItem()
	{
		// Example: if the centered tile sits at x 600, the target becomes 900 and CenterOnItem
		// picks whichever tile lies closest to it.
		float myNextX = FindObjectOfType<EndShouter>().GetComponent<UICenterOnChild>().centeredObject.transform.localPosition.x + 300;
		CenterOnItem(myNextX);
	}

	public void PrevItem()
	{
		float myNextX = FindObjectOfType<EndShouter>().GetComponent<UICenterOnChild>().centeredObject.transform.localPosition.x - 300;
		CenterOnItem(myNextX);
	}

	private void CenterOnItem(float centerOn)
	{
		transform.parent.GetComponent<UIScrollView>().UpdateScrollbars();
		Showcase[] Children = GetComponentsInChildren<Showcase>();

		float bestMatch = 10000000000000.0f;
		int bestMatchIndex = 0;

		for (int n = 0; n < Children.Length; n++)
		{
			// Squared distance ranks tiles, and the strict less-than keeps the earlier tile on
			// ties: with tiles at 600 and 1200 and a target of 900, the one at 600 wins.
			float newMatch = Mathf.Pow(centerOn - Children[n].transform.localPosition.x, 2.0f);
			if (newMatch < bestMatch)
			{
				bestMatchIndex = n;
				bestMatch = newMatch;

				// An exact hit centers and returns at once, skipping the rest of the scan.
				if (centerOn == Children[n].transform.localPosition.x)
				{
					bestMatchIndex = n;
					NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(Children[n].transform);
					NGUITools.FindInParents<UIGrid>(this.gameObject).Reposition();
					return;
				}
			}
		}

		NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(Children[bestMatchIndex].transform);
		NGUITools.FindInParents<UIGrid>(this.gameObject).Reposition();

	}

}
