using UnityEngine;

/// <summary>
/// Names a skill (its animation name) and the skills it can evolve into.
/// </summary>
public class SkillName : MonoBehaviour
{
	public string mSkill;
	public SkillMin mSkillPrefab;
	public SkillName[] mSkillEvolutions = new SkillName[0];
}
