/*
 * Shows one SkillMin as a tile. SetSkill stores the skill, writes its price when a price label
 * exists, and sets the icon from the skill's mAnimation. The other methods toggle the cost and
 * equipped sprites, switch the currency sprite, and tint the background, frame and icon gray or
 * white.
 */
using UnityEngine;
using static GUILoca;

public class ShowcaseSkill : Showcase
{
	private SkillMin mSkill;
	public UISprite mGold;
	public UILabel mGoldValue;
	public string mDesignQ0;
	public string mDesignQ1;
	public string mDesignQ2;
	public string mDesignQ3;

	public UISprite mEquipped;

	public SkillMin MSkill
	{
		get { return mSkill; }

	}
	private void SetSkill()
	{
	}

	public void HideCosts()
	{
		mGold.gameObject.SetActive(false);
		mGoldValue.gameObject.SetActive(false);
	}

	public void ShowEvolutionCost()
	{
		mGoldValue.text = mSkill.GetPrice().ToString();
	}

	public void SetSkill(SkillMin pSkill)
	{
		mSkill = pSkill;

		if(mGoldValue != null)
		{
            mGoldValue.text = pSkill.GetPrice().ToString();
		}

		ChangeSprite();
	}


	/// <summary>
	/// Returns 0 when no skill has been set yet.
	/// </summary>
	public int SkillPrice()
	{
		int _Price = 0;

		if(mSkill != null)
		{
			_Price = mSkill.GetPrice();
		}

		return _Price;
	}

	private void ChangeName(string pName)
	{
	}

	/// <summary>
	/// Besides returning the tier, this sets the frame sprite, so any caller reading the tier also
	/// changes the frame. Tiers Four and Five share Q3, and unlisted tiers fall back to 1 and Q0.
	/// </summary>
	public int SkillTierToInt()
	{
		int _Tier = 1;
		
		switch (mSkill.mSkillTier)
		{
			case SkillList.Tier.One:
				_Tier = 1;
				mForeground.spriteName = mDesignQ0;
				break;
			case SkillList.Tier.Two:
				_Tier = 2;
				mForeground.spriteName = mDesignQ1;
				break;
			case SkillList.Tier.Three:
				_Tier = 3;
				mForeground.spriteName = mDesignQ2;
				break;
			case SkillList.Tier.Four:
				_Tier = 4;
				mForeground.spriteName = mDesignQ3;
				break;
            case SkillList.Tier.Five:
                _Tier = 5;
                mForeground.spriteName = mDesignQ3;
                break;
			default:
				_Tier = 1;
				mForeground.spriteName = mDesignQ0;
				break;
		}
		return _Tier;
	}

	public void Diamond()
	{
		mGold.spriteName = "Diamant";
	}

	private void ChangeSprite()
	{
		SetIcon(MSkill.mAnimation);
	}

	private Item GetItem()
	{
		return GetComponent<Item>();
	}

	private void ShowGold()
	{
		mGoldValue.gameObject.SetActive(true);
		mGold.gameObject.SetActive(true);
	}

	private void HideGold()
	{
		mGoldValue.gameObject.SetActive(false);
		mGold.gameObject.SetActive(false);
	}

	public void ShowEquipped()
	{
		mEquipped.gameObject.SetActive(true);
	}

	public void HideEquipped()
	{
		mEquipped.gameObject.SetActive(false);
	}

    public void GrayOut()
    {
        mBackground.color = Color.gray;
        mForeground.color = Color.gray;
        mIcon.color = Color.gray;
    }

    /// <summary>
    /// White is the neutral tint, so this undoes GrayOut on all three sprites.
    /// </summary>
    public void WhiteIn()
    {
        mBackground.color = Color.white;
        mForeground.color = Color.white;
        mIcon.color = Color.white;
    }
}
