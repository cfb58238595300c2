/*
 * Every frame, reads the player's Equipment component through the GameManager found in Start and
 * shows one icon per equipment slot. CreateSpritename turns each slot's Gear into a sprite name:
 * ItemTypeName supplies a base name from the item type, and ChangeItemIcon appends a quality
 * suffix. An empty slot yields an empty name. Any slot sprite whose name comes out empty is
 * disabled, so nothing is drawn there. Update relies on Start having found the GameManager,
 * because it reads mGameManager without a null check.
 */
using System;
using UnityEngine;

public class UIInvItemOrganizer : MonoBehaviour
{
    public UISprite mSlotHead;
	public UISprite mSlotShoulder;
	public UISprite mSlotChest;
	public UISprite mSlotPants;
	public UISprite mSlotHands;
	public UISprite mSlotFeet;
	public UISprite mSlotWeapon;
	public UISprite mSlotPet;
	public GameManager mGameManager;
	
	// Use this for initialization
	void Start ()
	{
		// Looks up the scene object named "GameManager" by name; if no such object exists, Find
		// returns null and the GetComponent call throws.
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Head
	    mSlotHead.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().HeadSlot);
	    //Shoulder
		mSlotShoulder.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().ShoulderSlot);
		//Breast
		mSlotChest.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().ChestSlot);
		//Pants
		mSlotPants.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().LegsSlot);
		//Hands
		mSlotHands.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().HandsSlot);
		//Feet
		mSlotFeet.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().FootSlot);
		//Weapon
		mSlotWeapon.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().WeaponSlot);
		//Pet
		mSlotPet.spriteName = CreateSpritename(mGameManager.Player.GetComponent<Equipment>().PetSlot);
		
		// An empty name comes from an empty slot or from gear whose type has no base name, such as
		// pet; such sprites are hidden so no icon is drawn for them.
		if(mSlotHead.spriteName == String.Empty)
		    mSlotHead.enabled = false;
		else
		    mSlotHead.enabled = true;
		if(mSlotShoulder.spriteName == String.Empty)
			mSlotShoulder.enabled = false;
		else
		    mSlotShoulder.enabled = true;
		if(mSlotChest.spriteName == String.Empty)
			mSlotChest.enabled = false;
		else
		    mSlotChest.enabled = true;
		if(mSlotPants.spriteName == String.Empty)
			mSlotPants.enabled = false;
		else
		    mSlotPants.enabled = true;
		if(mSlotHands.spriteName == String.Empty)
			mSlotHands.enabled = false;
		else
		    mSlotHands.enabled = true;
		if(mSlotFeet.spriteName == String.Empty)
			mSlotFeet.enabled = false;
		else
		    mSlotFeet.enabled = true;
		if(mSlotWeapon.spriteName == String.Empty)
			mSlotWeapon.enabled = false;
		else
		    mSlotWeapon.enabled = true;
		if(mSlotPet.spriteName == String.Empty)
			mSlotPet.enabled = false;
		else
		    mSlotPet.enabled = true;
	}
	
	/// <summary>
	/// A null Gear stands for an empty slot and maps to an empty name; otherwise the name comes
	/// from the gear's item type and its GetQuality result.
	/// </summary>
	string CreateSpritename(Gear pGear)
	{
		if (pGear != null)
		{
			return ChangeItemIcon(pGear.mItemType, pGear.GetQuality());
		}
		
		return String.Empty;
	}
	
	
	/// <summary>
	/// Maps an item type to the base of its sprite name. The none type maps to "Goldsack", and any
	/// type without a case here, such as pet or potion, stays empty.
	/// </summary>
	string ItemTypeName(GuiList.ItemType pItemType)
    {
    	string ItemTypeName = String.Empty;
		
        switch(pItemType)
        {
            case GuiList.ItemType.hands:
                ItemTypeName = "Handschuh";
                break;
            case GuiList.ItemType.legs:
                ItemTypeName = "Hose";
                break;
            case GuiList.ItemType.feet:
                ItemTypeName = "Schuh";
                break;
            case GuiList.ItemType.weapon:
                ItemTypeName = "Schwert";
                break;
            case GuiList.ItemType.shoulder:
                ItemTypeName = "Schulter";
                break;
            case GuiList.ItemType.breast:
                ItemTypeName = "Brust";
                break;
            case GuiList.ItemType.head:
                ItemTypeName = "Kopf";
                break;
            case GuiList.ItemType.none:
                ItemTypeName = "Goldsack";
                break;
            default: break;
        }
    	
    	return ItemTypeName;
    }

    /// <summary>
    /// Adds a quality suffix. Qualities 0 and 1 share "_Q0", and qualities 2 to 4 give "_Q1" to
    /// "_Q3", so a weapon of quality 3 becomes "Schwert_Q2". Other qualities add nothing, and the
    /// none type and types without a base, such as pet, never get a suffix.
    /// </summary>
    string ChangeItemIcon(GuiList.ItemType pItemType, int pQuality)
    {
        string lName = ItemTypeName(pItemType);
    	
		// The none check is needed because "Goldsack" is not empty; without it a gold sack would
		// also receive a quality suffix.
		if(pItemType != GuiList.ItemType.none && lName != String.Empty)
		{
			switch (pQuality)
            {
                case 0:
                    lName += "_Q0";
                    break;
                case 1:
                    lName += "_Q0";
                    break;
                case 2:
                    lName += "_Q1";
                    break;
                case 3:
                    lName += "_Q2";
                    break;
                case 4:
                    lName += "_Q3";
                    break;
                default: break;
            }
		}
		
        return lName;
    }
}
