using UnityEngine;

/// <summary>
/// The row of equipped-skill slots; SkillSlotActive is the one chosen, or null.
/// </summary>
public class SkillSlotOrganizer : MonoBehaviour
{
	public UIButtonEquip[] mButtons;
	private SkillSlot mSkillSlotActive;

	public SkillSlot SkillSlotActive
	{
		get { return mSkillSlotActive; }
	}

	private void OnEnable()
	{
		PlaceSkills();
	}

	/// <summary>
	/// Shows each slot's skill by its icon; the slot's SkillName lets a click centre that skill.
	/// </summary>
	public void PlaceSkills()
	{
		foreach (SkillSlot tSlot in GetComponentsInChildren<SkillSlot>())
		{
			SkillMin tSkill = tSlot.Skill;
			string tName = tSkill != null ? tSkill.mAnimation : string.Empty;
			tSlot.GetComponent<UISprite>().spriteName = tName;
			tSlot.GetComponent<SkillName>().mSkill = tName;
		}
	}

	public void Choose(SkillSlot pSlot)
	{
		Debug.Log("Skill slot " + pSlot.mSkillNumber + " chosen");
		mSkillSlotActive = pSlot;
		foreach (UIButtonEquip tButton in mButtons)
		{
			tButton.ChooseFunction();
		}
	}
}
