using UnityEngine;

/// <summary>
/// The row of equipped-skill slots; SkillSlotActive is the one chosen, or null.
/// </summary>
public class SkillSlotOrganizer : MonoBehaviour
{
	private SkillSlot mSkillSlotActive;

	public SkillSlot SkillSlotActive
	{
		get { return mSkillSlotActive; }
	}

	public void PlaceSkills()
	{
		// TODO(issue 8)
	}
}
