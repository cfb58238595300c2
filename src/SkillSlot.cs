using UnityEngine;

/// <summary>
/// One equipped-skill slot; mSkillNumber counts from 1.
/// </summary>
public class SkillSlot : MonoBehaviour
{
	public int mSkillNumber;

	public SkillMin Skill
	{
		get { return GameManager.Instance().Player.SkillSet[mSkillNumber - 1]; }
	}
}
