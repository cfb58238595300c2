using UnityEngine;

/// <summary>
/// One equipped-skill slot; mSkillNumber counts from 1. A click makes it the chosen slot.
/// </summary>
public class SkillSlot : MonoBehaviour
{
	public int mSkillNumber;

	public SkillMin Skill
	{
		get { return GameManager.Instance().Player.SkillSet[mSkillNumber - 1]; }
	}

	private void OnClick()
	{
		NGUITools.FindInParents<SkillSlotOrganizer>(gameObject).Choose(this);
	}
}
