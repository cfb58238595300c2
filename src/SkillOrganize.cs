using UnityEngine;

/// <summary>
/// Lays out the skill carousel: a card per skill of the player, then the card that buys a skill
/// slot. mEvolutions holds the evolutions on show, or null.
/// </summary>
public class SkillOrganize : MonoBehaviour
{
	[System.NonSerialized] public SkillMin[] mEvolutions;
	public ShowcaseSkill mPShowcaseSkill;
	public Showcase mPShowcaseSlot;
	public UIButtonEquip[] mButtons;
	private GameObject mCentred;

	private void OnEnable()
	{
		Organize((SkillMin)null);
	}

	/// <summary>
	/// Centring another card, by a click or a slot, sets the buttons for its skill.
	/// </summary>
	private void Update()
	{
		GameObject tCentred = GetComponent<UICenterOnChild>().centeredObject;
		if (tCentred != mCentred)
		{
			mCentred = tCentred;
			ShowcaseSkill tCard = tCentred != null ? tCentred.GetComponent<ShowcaseSkill>() : null;
			foreach (UIButtonEquip tButton in mButtons)
			{
				tButton.ChooseFunction(tCard != null ? tCard.MSkill : null);
			}
		}
	}

	public void Organize(Transform pCentre)
	{
		ShowcaseSkill tCard = pCentre != null ? pCentre.GetComponent<ShowcaseSkill>() : null;
		Organize(tCard != null ? tCard.MSkill : null);
	}

	/// <summary>
	/// Builds the cards anew and centres the one of pSkill, or the first.
	/// </summary>
	public void Organize(SkillMin pSkill)
	{
		// Evolutions offered at level 4 join the player's skills and get cards of their own, so no
		// separate choice of evolutions is on show.
		mEvolutions = null;
		foreach (Showcase tOld in GetComponentsInChildren<Showcase>(true))
		{
			NGUITools.Destroy(tOld.gameObject);
		}
		Transform tCentre = null;
		foreach (SkillMin tSkill in GameManager.Instance().Player.ShowSkillInventory())
		{
			ShowcaseSkill tCard = NGUITools.AddChild(gameObject, mPShowcaseSkill.gameObject).GetComponent<ShowcaseSkill>();
			tCard.name = tSkill.mAnimation;
			tCard.SetSkill(tSkill);
			tCard.SkillTierToInt();
			// Evolutions not learned yet are greyed, and a skill at level 4 has nothing left to pay.
			if (tSkill.mlearned)
			{
				tCard.WhiteIn();
			}
			else
			{
				tCard.GrayOut();
			}
			if (tSkill.mlearned && tSkill.mSkillXp >= 4)
			{
				tCard.HideCosts();
			}
			if (tSkill == pSkill || tCentre == null)
			{
				tCentre = tCard.transform;
			}
		}
		Showcase tSlot = NGUITools.AddChild(gameObject, mPShowcaseSlot.gameObject).GetComponent<Showcase>();
		tSlot.MakeEnd(true);
		if (tCentre == null)
		{
			tCentre = tSlot.transform;
		}
		GetComponent<UIGrid>().Reposition();
		GetComponent<UICenterOnChild>().CenterOn(tCentre);
		UpdateEquipped();
	}

	/// <summary>
	/// Marks the cards of equipped skills; the slot card shows the skills held against the
	/// slots bought.
	/// </summary>
	public void UpdateEquipped()
	{
		Player tPlayer = GameManager.Instance().Player;
		foreach (ShowcaseSkill tCard in GetComponentsInChildren<ShowcaseSkill>())
		{
			if (tPlayer.IsEquipped(tCard.MSkill))
			{
				tCard.ShowEquipped();
			}
			else
			{
				tCard.HideEquipped();
			}
		}
		foreach (Showcase tCard in GetComponentsInChildren<Showcase>())
		{
			if (tCard.mIsEnd)
			{
				tCard.GetComponentInChildren<UILabel>().text = tPlayer.CountSkills() + "/" + tPlayer.mMaxSkillSlots;
			}
		}
	}
}
