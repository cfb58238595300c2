using UnityEngine;

/// <summary>
/// Lays out the skill carousel; mEvolutions holds the evolutions on show, or null.
/// </summary>
public class SkillOrganize : MonoBehaviour
{
	public SkillMin[] mEvolutions;

	public void Organize(Transform pCentre)
	{
		// TODO(issue 8)
	}

	public void Organize(SkillMin pSkill)
	{
		// TODO(issue 8)
	}

	public void UpdateEquipped()
	{
		// TODO(issue 8)
	}
}
