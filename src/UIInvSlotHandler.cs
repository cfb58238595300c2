/*
 * Highlights at most one equipment-slot sprite by switching between a normal and a highlight
 * sprite name, and remembers which item type is highlighted. MarkUp(type) first resets all nine
 * sprites to mNormalIcon, then highlights the matching sprite and records the type. IsActive
 * compares against that record. Enabling the component resets everything, so no highlight survives
 * the object being hidden and shown again.
 */
using UnityEngine;

public class UIInvSlotHandler : MonoBehaviour
{
    public UISprite mHead;
    public UISprite mShoulder;
    public UISprite mBreast;
    public UISprite mLegs;
    public UISprite mPet;
    public UISprite mPotion;
    public UISprite mWeapon;
    public UISprite mHand;
    public UISprite mFeet;
    public string mNormalIcon;
    public string mHighIcon;

    /// <summary>
    /// The value none means no slot is currently highlighted.
    /// </summary>
    public GuiList.ItemType mActiveType = GuiList.ItemType.none;
    
    // Use this for initialization
    public void OnEnable()
    {
        MarkAllDown();
    }

    public void MarkUp(GuiList.ItemType pMarkUpType)
    {
        // Clearing first keeps only one highlight on screen; it also sets mActiveType to none,
        // which is overwritten at the end of this method.
        MarkAllDown();

        switch (pMarkUpType)
        {
            case GuiList.ItemType.head:
                MarkUp(mHead);
                break;
            case GuiList.ItemType.breast:
                MarkUp(mBreast);
                break;
            case GuiList.ItemType.shoulder:
                MarkUp(mShoulder);
                break;
            case GuiList.ItemType.hands:
                MarkUp(mHand);
                break;
            case GuiList.ItemType.feet:
                MarkUp(mFeet);
                break;
            case GuiList.ItemType.legs:
                MarkUp(mLegs);
                break;
            case GuiList.ItemType.pet:
                MarkUp(mPet);
                break;
            case GuiList.ItemType.potion:
                MarkUp(mPotion);
                break;
            case GuiList.ItemType.weapon:
                MarkUp(mWeapon);
                break;
            default: break;
        }

        // The type is stored even when no case matched, so MarkUp(none) leaves every sprite normal
        // and still records none.
        mActiveType = pMarkUpType;
    }
    void MarkUp(UISprite pSprite)
    {
        pSprite.spriteName = mHighIcon;
    }
    public void MarkAllDown()
    {
        MarkDown(mHead);
        MarkDown(mShoulder);
        MarkDown(mBreast);
        MarkDown(mLegs);
        MarkDown(mPet);
        MarkDown(mPotion);
        MarkDown(mWeapon);
        MarkDown(mHand);
        MarkDown(mFeet);

        mActiveType = GuiList.ItemType.none;
    }
    public void MarkDown(UISprite pSprite)
    {
        pSprite.spriteName = mNormalIcon;
    }

    /// <summary>
    /// Returns true only for the type passed to the last MarkUp, or for none after MarkAllDown or
    /// OnEnable.
    /// </summary>
    public bool IsActive(GuiList.ItemType pActiveType)
    {
        return pActiveType == mActiveType? true: false;
    }
}
