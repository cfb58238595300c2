/*
 * When enabled, sets mMagicalPercent to toDamage on every player skill whose mAnimation equals
 * skillName.
 */
using UnityEngine;

public class SetSkillDamage : MonoBehaviour 
{
	public string skillName = "Elementargeschoss";
	public int toDamage = 133;
	
	void OnEnable()
	{
		GameManager manager = transform.root.GetComponent<TutorialUpdates>().manager;
		foreach (SkillMin skill in manager.Player.SkillSet)
		{
			if (skill.mAnimation == skillName)
			{
				skill.mMagicalPercent = toDamage;
			}
		}
	}
}
