/*
 * Builds the shop's scrolling NGUI grid of cards as children of this object and handles skill
 * purchases. When the per-profile PlayerPrefs flag NewShopItems is non-zero, CreateNewShopItems
 * first rolls a new gear stock into mItems, using CreateItemType to pick slots and
 * CreateNewShopItem to roll attributes and level, all parented under mShopInventory. Each Organize
 * variant then destroys the existing cards and adds gear by slot, pets, the insurance card, two
 * skill cards, potions, gold and three diamond offers, differing only in where the view is centred
 * afterwards. OrganizeOnly shows a single item type instead, and mDisplayedType lets ReOrganize
 * rebuild whichever view was last shown. mGameManager must be resolved before any of this runs,
 * because almost every step reads its player or its price components.
 */
using UnityEngine;
using System.Collections;

public class ShopOrganizer : MonoBehaviour 
{
	public GameManager mGameManager;
	private Player	mPlayer;
	
	/// <summary>
	/// Holds none while the full shop is listed, or the single type OrganizeOnly last showed with
	/// at least one card; ReOrganize uses it to rebuild the same view.
	/// </summary>
	private GuiList.ItemType mDisplayedType;
	
	public ShopShowcase mPShowcase;
	public Showcase	mPShowcaseEnsurance;
	public ShowcaseSkill mPShowcaseSkill;
	public string	mBackground;
	public string	mBackgroundHighlighted;
	/// <summary>
	/// Generated stock: entries below MerchantStats.mAmountOfGoldItems are rolled with
	/// DetermineGoldQuality and shown with SetItem(..., false), and later entries with
	/// DetermineDiamondQuality and SetItem(..., true). RemoveItem nulls entries instead of
	/// shrinking the array, so these index ranges stay valid.
	/// </summary>
	public Gear[]	mItems;
	/// <summary>
	/// Fixed offers, matched by item type; both the pet and the potion cards are drawn from this
	/// one array.
	/// </summary>
	public Item[]	mPotionItems;
	
	public int		mAmountDiamondItems;
	
	/// <summary>
	/// Per-slot bonus weights that CreateItemType carries between calls, so slots that keep losing
	/// grow more likely to win.
	/// </summary>
	private int[]	mItempref		=	new int[7];
	/// <summary>
	/// Makes the first AddSkillShowcase call roll mSecondLevelSkill.
	/// </summary>
	private bool	mFirstTime		=	true;
	
	/// <summary>
	/// Resource name under PlayerSkills for the diamond-priced skill card; it stays empty until
	/// SndSkillRandom has run.
	/// </summary>
	private string	mSecondLevelSkill	=	string.Empty;
	/// <summary>
	/// Resource name of the gold-priced skill card; BuySkill compares a skill's mSkillName with it
	/// to choose between gold and diamond pricing.
	/// </summary>
	public string	mStandardSkill		=	"Elementargeschoss";
	
	/// <summary>
	/// Parent of all generated gear; CreateNewShopItems clears its Gear children before restocking.
	/// </summary>
	public Transform	mShopInventory;

	// Use this for initialization
	public void Start () 
	{
        // Only created when absent, so a value already stored for this profile is never
        // overwritten here.
        if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "FirstShop") == false)
        {
            PlayerPrefs.SetInt("Profile" + GameManager.profile + "FirstShop", 1);
        }
	}

    public void OnEnable()
    {
        if (mGameManager == null)
        {
            // Falls back to a scene lookup by object name when nothing was assigned in the
            // inspector.
            mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }
        SetPlayer(mGameManager.Player);
        Organize();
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
        // none means the full shop was last shown; any other value rebuilds just that filtered
        // view.
        if (mDisplayedType == GuiList.ItemType.none)
        {
            Organize();
        }
        else
        {
            OrganizeOnly(mDisplayedType);
        }
    }

    public void RemoveItem(Item pItem)
    {
        Gear gear = pItem.GetComponent<Gear>();
        // Slots are set to null rather than removed, which keeps the index split between gold and
        // diamond stock intact; AddShopShowcaseGear skips null slots.
        for (int i = 0; i < mItems.Length; i++)
        {
            if (mItems[i] != null)
            {
                if (mItems[i].Equals(pItem))
                {
                    mItems[i] = null;
                }
            }
        }
    }

	/// <summary>
	/// Organizes the shop.
	/// </summary>
	public void Organize()
	{
        Debug.Log("New ShopItems: " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "NewShopItems") + "\n LastDungeonLevel " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "LastDungeonLevel"));
		// Sorting is switched off so the grid keeps cards in the order they are added below.
		NGUITools.FindInParents<UIGrid>(this.gameObject).sorting = UIGrid.Sorting.None;
		
		// Restocks only when the flag is set, then clears it, so later calls keep showing the same
		// mItems until the flag is raised again.
		if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "NewShopItems") == true && PlayerPrefs.GetInt("Profile" + GameManager.profile + "NewShopItems") != 0)
		{
			CreateNewShopItems();
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "NewShopItems", 0);
		}
		
		// Clears every existing card first, otherwise each call would append a second copy of the
		// shop.
		RemoveShopShowcase();
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
		
		AddShopShowcaseGear(GuiList.ItemType.weapon);
		AddShopShowcaseGear(GuiList.ItemType.head);
		AddShopShowcaseGear(GuiList.ItemType.shoulder);
		AddShopShowcaseGear(GuiList.ItemType.breast);
		AddShopShowcaseGear(GuiList.ItemType.hands);
		AddShopShowcaseGear(GuiList.ItemType.legs);
		AddShopShowcaseGear(GuiList.ItemType.feet);
		AddShopShowcase(GuiList.ItemType.pet);
		
		// So this one just appears, when not bought yet
		if(mGameManager.Player.goblinEnsurance == false)
		{
			AddShowcaseEnsurance();
		}
		AddSkillShowcase();
		
		AddShopShowcase(GuiList.ItemType.potion);
		AddGold();
		AddDiamond();
		
		mDisplayedType = GuiList.ItemType.none;
		
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
		// Scrolls back to the start, and after a short delay DelayedFocusOnStart centres the card
		// nearest x = 0.
		NGUITools.FindInParents<UIResetPos>(this.gameObject).ResetToStartPos();
		StartCoroutine(DelayedFocusOnStart());
	}

    /// <summary>
    /// Same build as Organize(), but afterwards centres the given card and re-centres it once more
    /// after 0.1 s.
    /// </summary>
    public void Organize(Transform centerOn)
    {
        Debug.Log("New ShopItems: " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "NewShopItems") + "\n LastDungeonLevel " + PlayerPrefs.GetInt("Profile" + GameManager.profile + "LastDungeonLevel"));
        NGUITools.FindInParents<UIGrid>(this.gameObject).sorting = UIGrid.Sorting.None;

        if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "NewShopItems") == true && PlayerPrefs.GetInt("Profile" + GameManager.profile + "NewShopItems") != 0)
        {
            CreateNewShopItems();
            PlayerPrefs.SetInt("Profile" + GameManager.profile + "NewShopItems", 0);
        }

        RemoveShopShowcase();
        NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow = true;

        AddShopShowcaseGear(GuiList.ItemType.weapon);
        AddShopShowcaseGear(GuiList.ItemType.head);
        AddShopShowcaseGear(GuiList.ItemType.shoulder);
        AddShopShowcaseGear(GuiList.ItemType.breast);
        AddShopShowcaseGear(GuiList.ItemType.hands);
        AddShopShowcaseGear(GuiList.ItemType.legs);
        AddShopShowcaseGear(GuiList.ItemType.feet);
        AddShopShowcase(GuiList.ItemType.pet);

        // So this one just appears, when not bought yet
        if (mGameManager.Player.goblinEnsurance == false)
        {
            AddShowcaseEnsurance();
        }
        AddSkillShowcase();

        AddShopShowcase(GuiList.ItemType.potion);
        AddGold();
        AddDiamond();

        mDisplayedType = GuiList.ItemType.none;

        NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow = true;
        // centerOn must still exist after the rebuild; a card destroyed by RemoveShopShowcase
        // above cannot be centred.
        NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(centerOn);
        StartCoroutine(RecenterJob());
    }

    /// <summary>
    /// Rebuilds the shop and centres the ShopShowcase whose local x is closest to centerOn, so a
    /// caller can keep a scroll position across the rebuild.
    /// </summary>
    public void Organize(float centerOn)
    {
        if (PlayerPrefs.HasKey("Profile" + GameManager.profile + "NewShopItems") == true && PlayerPrefs.GetInt("Profile" + GameManager.profile + "NewShopItems") != 0)
        {
            CreateNewShopItems();
            PlayerPrefs.SetInt("Profile" + GameManager.profile + "NewShopItems", 0);
        }

        RemoveShopShowcase();
        NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow = true;

        AddShopShowcaseGear(GuiList.ItemType.weapon);
        AddShopShowcaseGear(GuiList.ItemType.head);
        AddShopShowcaseGear(GuiList.ItemType.shoulder);
        AddShopShowcaseGear(GuiList.ItemType.breast);
        AddShopShowcaseGear(GuiList.ItemType.hands);
        AddShopShowcaseGear(GuiList.ItemType.legs);
        AddShopShowcaseGear(GuiList.ItemType.feet);
        AddShopShowcase(GuiList.ItemType.pet);

        // So this one just appears, when not bought yet
        if (mGameManager.Player.goblinEnsurance == false)
        {
            AddShowcaseEnsurance();
        }
        AddSkillShowcase();

        AddShopShowcase(GuiList.ItemType.potion);
        AddGold();
        AddDiamond();

        mDisplayedType = GuiList.ItemType.none;

        // Repositions immediately rather than setting repositionNow, because the search below
        // reads the new cards' localPosition in this same call.
        NGUITools.FindInParents<UIGrid>(this.gameObject).Reposition();
        // Only ShopShowcase cards are candidates here, while CenterOnItem searches every Showcase.
        ShopShowcase[] showcases = GetComponentsInChildren<ShopShowcase>();
        // Nearest card by squared distance. Example: centerOn 600 with cards at x 0, 300 and 600
        // gives 360000, 90000 and 0, so the third card matches exactly and returns early. Ties
        // keep the earlier card, since the test is strictly less.
        float distanceSquared = 10000000000000F;
        int showCaseID = 0;
        for (int i = 0; i < showcases.Length; i++)
        {
            Debug.Log(
                "Compare: " + i + " = " + centerOn + " <=> " + showcases[i].transform.localPosition.x
                );
            float temp = Mathf.Pow(centerOn - showcases[i].transform.localPosition.x, 2F);
            if (temp < distanceSquared)
            {
                showCaseID = i;
                distanceSquared = temp;

                if (centerOn == showcases[i].transform.localPosition.x)
                {
                    Debug.Log("Found requested item!");
                    showCaseID = i;
                    NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(showcases[i].transform);
                    StartCoroutine(RecenterJob());
                    return;
                }
            }
        }
        Debug.Log("Centering on " + showcases[showCaseID].name, showcases[showCaseID].gameObject);
        NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(showcases[showCaseID].transform);
        StartCoroutine(RecenterJob());
    }

	public IEnumerator DelayedFocusOnStart()
	{
		// The 0.1 s wait gives the grid, whose repositionNow flag was just set, time to lay out
		// the new cards before their positions are read.
		yield return new WaitForSeconds(0.1F);
		CenterOnItem(0);
	}

	public IEnumerator RecenterJob()
	{
		yield return new WaitForSeconds(0.1F);
		// A second centring pass after the delay, once the grid has settled.
		NGUITools.FindInParents<UICenterOnChild>(this.gameObject).Recenter();
	}

	/// <summary>
	/// Shows the cards of one type only: the seven gear slots come from mItems, and every other
	/// type is matched against mPotionItems.
	/// </summary>
	public void OrganizeOnly(GuiList.ItemType pItemType)
	{
		RemoveShopShowcase();
		
		if(pItemType == GuiList.ItemType.weapon ||
			pItemType == GuiList.ItemType.head ||
			pItemType == GuiList.ItemType.shoulder ||
			pItemType == GuiList.ItemType.breast ||
			pItemType == GuiList.ItemType.hands ||
			pItemType == GuiList.ItemType.legs ||
			pItemType == GuiList.ItemType.feet)
		{
			AddShopShowcaseGear(pItemType);
		}
		else
		{
			AddShopShowcase(pItemType);
		}
		
		Debug.Log("We have to reset the slider-pos");
        // With no cards, ItemsAvailable resets the interface and mDisplayedType keeps its previous
        // value, so ReOrganize will not reopen an empty filter.
        if (ItemsAvailable())
        {
            NGUITools.FindInParents<UIResetPos>(this.gameObject).ResetToStartPos();
            mDisplayedType = pItemType;
            StartCoroutine(RecenterJob());
        }
		
	}
	
	/// <summary>
	/// Removes the shop showcase.
	/// </summary>
	private void RemoveShopShowcase()
	{
		// Collects every card, including skill and insurance cards, since all are Showcase
		// components under this object.
		Showcase[] showcases	=	GetComponentsInChildren<Showcase>();
		
		foreach(Showcase showcase in showcases)
		{
			NGUITools.Destroy(showcase.gameObject);
		}
		
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
	}
	
	private void AddSkillShowcase()
	{
		// The second-level skill is rolled on the first showing; later a purchase rolls it again.
		if(mFirstTime)
		{
			mFirstTime	=	false;
			SndSkillRandom();
		}
		
		// Both skill cards are built from the same prefab; the second is turned into the diamond
		// variant by the Diamond() call below.
		GameObject temp		=	NGUITools.AddChild(this.gameObject, mPShowcaseSkill.gameObject);
		ShowcaseSkill temp2	=	temp.GetComponent<ShowcaseSkill>();
		
		GameObject temp3	=	NGUITools.AddChild(this.gameObject, mPShowcaseSkill.gameObject);
		ShowcaseSkill temp4	=	temp3.GetComponent<ShowcaseSkill>();
		
		// Skills are instantiated from Resources/PlayerSkills/<name> and parented under their
		// card, so they are destroyed with it unless bought first.
		SkillMin skillMin	=	Instantiate(Resources.Load("PlayerSkills/" + mStandardSkill, typeof(SkillMin))) as SkillMin;
		skillMin.transform.parent	=	temp2.transform;
		temp2.SetSkill(skillMin);
		// The cards show what BuySkill charges: gold for the standard skill, diamonds for the other.
		temp2.mGoldValue.text	=	mGameManager.GetComponent<GoldStats>().StandardSkillGold().ToString();
		
		SkillMin skillMin2		=	Instantiate(Resources.Load("PlayerSkills/" + mSecondLevelSkill, typeof(SkillMin))) as SkillMin;
		skillMin2.transform.parent	=	temp4.transform;
		temp4.SetSkill(skillMin2);
		temp4.mGoldValue.text	=	mGameManager.GetComponent<GoldStats>().DiamondPriceSkill().ToString();
		temp4.Diamond();
	}
	
	/// <summary>
	/// Returns true only when the player could pay. Gold is used for the standard skill and
	/// diamonds for the other. If diamonds are short, the DeactivateOther target is activated; if
	/// gold is short, false is simply returned.
	/// </summary>
	public bool BuySkill(SkillMin pSkill, ButtonEventCall caller)
	{
		bool debtFreeBuy		=	false;
		
		GoldStats goldStats		=	mGameManager.GetComponent<GoldStats>();
		
		if(pSkill.mSkillName.Equals(mStandardSkill))
		{
			if(mGameManager.Player.Gold >= goldStats.StandardSkillGold())
			{
				debtFreeBuy	=	true;
				mGameManager.Player.IncreaseGold(-(int)goldStats.StandardSkillGold(), false);
				// The skill is moved under the player's mSkills before Organize runs below; left
				// under its card, it would be destroyed along with that card when
				// RemoveShopShowcase clears the grid.
				pSkill.transform.parent	=	mGameManager.Player.mSkills.transform;
				pSkill.SkillsOwner	=	mGameManager.Player;
				// Per-profile counter of standard-skill purchases.
				PlayerPrefs.SetInt("Profile" + GameManager.profile + "TimesSkillBought", PlayerPrefs.GetInt("Profile" + GameManager.profile + "TimesSkillBought") + 1);
			}
		}
		else
		{
			if(mGameManager.Player.Diamond >= goldStats.DiamondPriceSkill())
			{
				debtFreeBuy	=	true;
				mGameManager.Player.Diamond -= (int)goldStats.DiamondPriceSkill();
				pSkill.transform.parent		=	mGameManager.Player.mSkills.transform;
				pSkill.SkillsOwner	=	mGameManager.Player;
			}
			else
			{
				GetComponent<DeactivateOther>().ActivateTarget();
			}
		}
		
		// After a successful buy, a new second-level skill is rolled and the full shop is rebuilt,
		// which also replaces the skill cards.
		if(debtFreeBuy)
		{
			SndSkillRandom();
			Organize();
		}

		return debtFreeBuy;
	}
	
	private void AddShopShowcase(GuiList.ItemType pItemType)
	{
		// Adds one card per matching entry, so several pets or potions of the same type each get
		// their own card.
		foreach(Item potion in mPotionItems)
		{
			if(potion.getItemType() == pItemType )
			{
				GameObject temp		=	NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
				ShopShowcase temp2	=	temp.GetComponent<ShopShowcase>();
				temp2.SetItem(potion, true);
				
				NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
			}	
		}
	}
	
	private void AddShopShowcaseGear(GuiList.ItemType pItemType)
	{
		// Loops by index rather than foreach because the index decides between gold and diamond
		// stock.
		for(int i = 0; i < mItems.Length; i++)
		{
			if(mItems[i] != null)
			{
				if(mItems[i].getItemType() == pItemType)
				{
					GameObject temp				=	NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
					ShopShowcase temp2			=	temp.GetComponent<ShopShowcase>();
					
					MerchantStats merchantStats	=	mGameManager.GetComponent<MerchantStats>();
					
					if(i < merchantStats.mAmountOfGoldItems)
					{
						temp2.SetItem(mItems[i], false);
					}
					else
					{
						temp2.SetItem(mItems[i], true);
					}
					
					temp2.SetBground(mBackground);
					
					// Puts the gear back under mShopInventory after SetItem, so the next
					// CreateNewShopItems still finds and clears it.
					mItems[i].transform.parent	=	mShopInventory;
		
					NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
				}
			}
		}
	}

	
	
	/// <summary>
	/// A bare Item of type gold is created just to feed the card.
	/// </summary>
	private void AddGold()
	{
		GameObject temp		=	NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
		ShopShowcase temp2	=	temp.GetComponent<ShopShowcase>();
		
		GameObject temp4	=	new GameObject();
		temp4.AddComponent<Item>();
		temp4.GetComponent<Item>().mItemType	=	GuiList.ItemType.gold;
		
		temp2.SetItem(temp4.GetComponent<Item>(), true);
		// Parented under the card so RemoveShopShowcase destroys it together with the card.
		temp4.transform.parent	=	temp2.transform;
		
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;	
	}
	
	/// <summary>
	/// Adds three diamond offers, diamond1 to diamond3, each with its own throwaway Item parented
	/// under its card.
	/// </summary>
	private void AddDiamond()
	{
		GameObject temp		=	NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
		ShopShowcase temp2	=	temp.GetComponent<ShopShowcase>();
		
		MerchantStats merchantStats	=	mGameManager.GetComponent<MerchantStats>();

		GameObject temp4	=	new GameObject();
		Item item	=	temp4.AddComponent<Item>();
		item.mItemType	=	GuiList.ItemType.diamond1;
		item.mDiamond = true;

		temp2.SetItem(temp4.GetComponent<Item>(), false);
		temp4.transform.parent	=	temp2.transform;
		
		temp		=	NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
		temp2		=	temp.GetComponent<ShopShowcase>();
		
		GameObject temp5	=	new GameObject();
		Item item2	=	temp5.AddComponent<Item>();
		item2.mItemType	=	GuiList.ItemType.diamond2;
		item2.mDiamond = true;
		
		temp2.SetItem(item2, false);
		temp5.transform.parent	=	temp2.transform;
		
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
		
		
		temp		=	NGUITools.AddChild(this.gameObject, mPShowcase.gameObject);
		temp2		=	temp.GetComponent<ShopShowcase>();
		
		GameObject temp6	=	new GameObject();
		Item item3	=	temp6.AddComponent<Item>();
		item3.mItemType	=	GuiList.ItemType.diamond3;
		item3.mDiamond = true;
		
		temp2.SetItem(temp6.GetComponent<Item>(), false);
		temp6.transform.parent	=	temp2.transform;
		
		NGUITools.FindInParents<UIGrid>(this.gameObject).repositionNow	=	true;
	}
	
	private void AddShowcaseEnsurance()
	{
		GameObject temp			=	NGUITools.AddChild(this.gameObject, mPShowcaseEnsurance.gameObject);
		Showcase temp2			=	temp.GetComponent<Showcase>();
		
		// Lets drags that start on this card scroll the view as well.
		temp.AddComponent<UIDragScrollView>();
		
		temp2.mIsEnsurance		=	true;
		temp2.MakeEnd(false);
	}
	
	/// <summary>
	/// Replaces the whole gear stock, sizing mItems as gold slots plus diamond slots, with each
	/// slot given a slot type by CreateItemType.
	/// </summary>
	public void CreateNewShopItems()
	{
		Gear[] gears	=	mShopInventory.GetComponentsInChildren<Gear>();
		
		foreach(Gear item in gears)
		{
			// Detached before Destroy so the old gear no longer counts as a child of
			// mShopInventory while new items are added to it.
			item.transform.parent	=	null;
			NGUITools.Destroy(item.gameObject);
		}
		
		MerchantStats merchantStats	=	mGameManager.GetComponent<MerchantStats>();
		
		mItems			=	new Gear[merchantStats.mAmountOfGoldItems + merchantStats.mAmountOfDiamondItems];
		
		for(int i = 0; i < mItems.Length; i++)
		{
			GuiList.ItemType itemType	=	CreateItemType();
			
			if(i < merchantStats.mAmountOfGoldItems)
			{
				mItems[i]	=	CreateNewShopItem(itemType, merchantStats.DetermineGoldQuality());
				
				// Check for duplicate stuff
				for(int z = 0; z < i; z++)
				{
					if(mItems[z].mItemType == mItems[i].mItemType && mItems[z].mItemLevel == mItems[i].mItemLevel && mItems[z].GetQuality() == mItems[i].GetQuality())
					{
						i--;
					}
				}
			}
			else
			{
				mItems[i]	=	CreateNewShopItem(itemType, merchantStats.DetermineDiamondQuality());
			}
		}
		
	}
	
	public GuiList.ItemType CreateItemType()
	{
		GuiList.ItemType item;

		// Each roll is an integer from 20 to 29, since the int overload of Random.Range excludes
		// the upper bound.
		int[] rolls	=	new int[7];
		
		for(int i = 0; i < mItempref.Length; i++)
		{
			rolls[i]	=	UnityEngine.Random.Range(20, 30);
		}
		
		int winner	=	0;
		// The highest pref + roll wins, and ties keep the earlier slot. Each slot gains a fifth of
		// its score, and the current winner's gain is already counted when later slots are
		// compared. Example: prefs all 0, rolls 25, 29, 20, 22, 21, 24, 23: slot 0 scores 25 and
		// its pref becomes 5, so slot 1 faces 30 against 29 and loses. The result is weapon, and
		// mItempref[0] is then reset to 0.
		for(int i = 0; i < mItempref.Length; i++)
		{
			int left	=	mItempref[winner] + rolls[winner];
			int right	=	mItempref[i] + rolls[i];
			if(right > left)
			{
				winner	=	i;
			}
			mItempref[i] += (int)(right * 0.2);
		}
		// Resetting the winner makes the same slot less likely to win again on the next call.
		mItempref[winner]	=	0;
		
		// The index order is weapon, head, shoulder, legs, hands, feet, breast, which differs from
		// the order the showcases are listed in. mItempref and rolls must both stay seven long to
		// match these cases.
		switch(winner)
		{
			case 0:
				item	=	GuiList.ItemType.weapon;
				break;
			case 1:
				item	=	GuiList.ItemType.head;
				break;
			case 2:
				item	=	GuiList.ItemType.shoulder;
				break;
			case 3:
				item	=	GuiList.ItemType.legs;
				break;
			case 4:
				item	=	GuiList.ItemType.hands;
				break;
			case 5:
				item	=	GuiList.ItemType.feet;
				break;
			case 6:
				item	=	GuiList.ItemType.breast;
				break;
			default:
				item	=	GuiList.ItemType.weapon;
				break;
			
		}
		return item;
	}
	
	/// <summary>
	/// Takes an int between 0 and 7 and returns an attribute for it. 
	/// This is used to determine the possible ItemAttribs.
	/// </summary>
	private GuiList.Attrib CalcAttribute(int pRandom)
	{
		// Any value outside 0 to 7 also yields none.
		GuiList.Attrib attrib = GuiList.Attrib.none;
		switch(pRandom)
		{
				case 0:
					attrib	=	GuiList.Attrib.none;
					break;
				case 1:
					attrib	=	GuiList.Attrib.Staerke;
					break;
				case 2:
					attrib	=	GuiList.Attrib.Intelligenz;
					break;
				case 3:
					attrib	=	GuiList.Attrib.Initiative;
					break;
				case 4:
					attrib	=	GuiList.Attrib.Ausdauer;
					break;
				case 5:
					attrib	=	GuiList.Attrib.Ruestung;
					break;
				case 6:
					attrib	=	GuiList.Attrib.Resistenz;
					break;
				case 7:
					attrib	=	GuiList.Attrib.Schaden;
					break;
				default:
					break;
		}
		
		return attrib;
	}
	
	/// <summary>
	/// Builds a new item under mShopInventory: Weapon for weapons, Gear for armour slots. It gets
	/// up to four attributes, based on quality, and a level from CalculateItemlevel.
	/// </summary>
	public Gear CreateNewShopItem(GuiList.ItemType pItemType, int pQuality)
	{
		GameObject temp	=	new GameObject();
		
		int randWeaponTyp	=	UnityEngine.Random.Range(0, 100);
		
		switch(pItemType)
		{	
			case GuiList.ItemType.none:
				temp.AddComponent<Item>();
				break;
			case GuiList.ItemType.weapon:
				temp.AddComponent<Weapon>();
				break;
			case GuiList.ItemType.head:
			case GuiList.ItemType.shoulder:
			case GuiList.ItemType.breast:
			case GuiList.ItemType.hands:
			case GuiList.ItemType.legs:
			case GuiList.ItemType.feet:
				temp.AddComponent<Gear>();
				break;
			default:
				break;
		}
		
		temp.GetComponent<Item>().mItemType	=	pItemType;
		
		if(pItemType != GuiList.ItemType.none)
		{
			int	rand1	=	0;
			int	rand2	=	0;
			int rand3	=	0;
			
			// rand4 is always 1 to 6. Quality 2, 3 and 4 or more add rand1, rand2 and rand3, each
			// distinct from the earlier values; a value left at 0 maps to no attribute.
			int	rand4	=	UnityEngine.Random.Range(1, 7);
			if(pQuality > 1)
			{
				do
				{
					rand1	=	UnityEngine.Random.Range(1, 7);
				} while(rand4 == rand1);
			}
			
			if(pQuality > 2)
			{
				do
				{
					rand2	=	UnityEngine.Random.Range(1, 7);
				} while(rand4 == rand2 || rand1 == rand2);
			}
			
			if(pQuality > 3)
			{
				do
				{
					rand3	=	UnityEngine.Random.Range(1, 7);
				} while(rand4 == rand3 || rand1 == rand3 || rand2 == rand3);
			}

			if(pItemType == GuiList.ItemType.weapon)
			{
				// Weapons always carry 7 (Schaden), which lies outside the 1 to 6 range rolled
				// above and so never repeats another value.
				rand4	=	7;
			}
			
			int placeholder;

			// Sorts the four values into descending order so unused zeros end up in the last
			// attribute slots. Example: 2, 5, 3, 0 becomes 5, 2, 3, 0 and then 5, 3, 2, 0, which
			// gives Ruestung, Initiative, Intelligenz and none. Weapons therefore always list
			// Schaden first.
			while(rand4 < rand1 || rand1 < rand2 || rand2 < rand3)
			{
				// Simple sorting
				if(rand4 < rand1)
				{
					placeholder	=	rand4;
					rand4		=	rand1;
					rand1		=	placeholder;
				}
				
				if(rand1 < rand2)
				{
					placeholder	=	rand1;
					rand1		=	rand2;
					rand2		=	placeholder;
				}
				
				if(rand2 < rand3)
				{
					placeholder	=	rand2;
					rand2		=	rand3;
					rand3		=	placeholder;
				}
			}
			
			GuiList.Attrib attrib1	=	CalcAttribute(rand4);
			GuiList.Attrib attrib2	=	CalcAttribute(rand1);
			GuiList.Attrib attrib3	=	CalcAttribute(rand2);
			GuiList.Attrib attrib4	=	CalcAttribute(rand3);
			
			if(temp.GetComponent<Gear>() != null)
			{
				Gear gear	=	temp.GetComponent<Gear>();
				gear.mAttrib1	=	attrib1;
				gear.mAttrib2	=	attrib2;
				gear.mAttrib3	=	attrib3;
				gear.mAttrib4	=	attrib4;
			}
		}
		
		temp.GetComponent<Item>().mItemLevel	=	CalculateItemlevel();
		// Negative itemlevel bug fix
		if(temp.GetComponent<Item>().mItemLevel < 1)
		{
			temp.GetComponent<Item>().mItemLevel	=	0;
		}
		
		temp.transform.parent	=	mShopInventory;
			
		// For the none type only an Item is added, so this returns null.
		return temp.GetComponent<Gear>();
	}
	
	public int CalculateItemlevel()
	{
		// Half of the player level minus 3 plus a 0 to 5 roll, with integer division truncating
		// toward zero, and never below 1. Example: level 10 with roll 4 gives 11 / 2 = 5; level 1
		// with roll 0 gives -2 / 2 = -1, which is raised to 1.
		int returnValue	=	(mGameManager.player.level - 3 + UnityEngine.Random.Range(0, 6)) / 2;
		
		if(returnValue < 1)
		{
			returnValue	=	1;
		}
		
		return returnValue;
	}	
	
	private void SndSkillRandom()
	{
		// Returns 1 to 4, since the upper bound is excluded, so each of the four named skills is
		// equally likely.
		int randSkill	=	UnityEngine.Random.Range(1,  5);
		
		switch(randSkill)
		{
		case 1:
			mSecondLevelSkill	=	"Flammenhieb";
			break;
		case 2:
			mSecondLevelSkill	=	"Erdschild";
			break;
		case 3:
			mSecondLevelSkill	=	"Blitzangriff";
			break;
		case 4:
			mSecondLevelSkill	=	"Verderben";
			break;

		default:
			mSecondLevelSkill	=	"Flammenhieb";
			break;
		}
	}
	
	
		/// <summary>
		/// Despite the name, this uses list order, not distance. It returns the entry right after
		/// obj's transform, or the entry right before it if obj is last, or null if the list holds
		/// nothing else. If obj is not in the list, the last entry is returned.
		/// </summary>
		public static GameObject FindClosest(GameObject obj, System.Collections.Generic.List<Transform> list)
		{
			Transform self = obj.transform;
			GameObject closest = null;
			bool foundSelf = false;
			bool first = true;
			foreach(Transform go in list)
			{
				if(!foundSelf)
				{
					if(go == self)
					{
						foundSelf = true;
					}
					else
					{
						closest = go.gameObject;
					}
				}
				else
				{
					if(first)
					{
						first = false;
						closest = go.gameObject;
					}
					
				}
			}
			return closest;
		}
		
		public void NextItem()
		{
			if(FindObjectOfType<UIShopShouter>().GetComponent<UICenterOnChild>().centeredObject != null)
			{
				// The centred card is read from the UICenterOnChild on the scene's UIShopShouter
				// object.
				float currentOffsetX	=	FindObjectOfType<UIShopShouter>().GetComponent<UICenterOnChild>().centeredObject.transform.localPosition.x;
				
				// Steps 300 units right; CenterOnItem snaps to whichever card lies nearest that x.
				CenterOnItem(currentOffsetX + 300);
			}
			else
			{
				CenterOnItem(0);
			}
		}
		
		public void PrevItem()
		{
			if(FindObjectOfType<UIShopShouter>().GetComponent<UICenterOnChild>().centeredObject != null)
			{
				float currentOffsetX	=	FindObjectOfType<UIShopShouter>().GetComponent<UICenterOnChild>().centeredObject.transform.localPosition.x;
				
				// Steps 300 units left, again snapping to the nearest card.
				CenterOnItem(currentOffsetX - 300);
			}
			else
			{
				CenterOnItem(0);
			}
		}
		
		/// <summary>
		/// Centres the Showcase whose local x is nearest centerOn, considering every card including
		/// skill and insurance cards. Example: 450 with cards at 0, 300 and 600 ties 300 and 600 at
		/// 22500, and the earlier card at 300 wins.
		/// </summary>
		private void CenterOnItem(float centerOn)
		{
			// Refreshes the parent scroll view's bars before searching for the card to centre.
			transform.parent.GetComponent<UIScrollView>().UpdateScrollbars();

			Showcase[] showcases = GetComponentsInChildren<Showcase>();
			float distanceSquared = 10000000000000F;
			int showCaseID = 0;
			for(int i = 0; i < showcases.Length; i++)
			{
				float temp	=	Mathf.Pow(centerOn - showcases[i].transform.localPosition.x	, 2);
				if(temp < distanceSquared)
				{
					showCaseID = i;
					distanceSquared = temp;
					
					if(centerOn == showcases[i].transform.localPosition.x)
					{
						showCaseID	=	i;
						NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(showcases[i].transform);
						StartCoroutine(RecenterJob());
						return;
					}
				}
			}
			NGUITools.FindInParents<UICenterOnChild>(this.gameObject).CenterOn(showcases[showCaseID].transform);
			StartCoroutine(RecenterJob());
		}

        /// <summary>
        /// An empty grid triggers ResetInterface on this object's UIShopShouter and reports false
        /// to the caller.
        /// </summary>
        private bool ItemsAvailable()
        {
            if (transform.childCount == 0)
            {
                GetComponent<UIShopShouter>().ResetInterface();
                return false;
            }
            return true;
        }
}
