/*
 * When enabled, sets mSkillXp to toXp on every player skill whose mAnimation equals skillName.
 */
using UnityEngine;

public class SetSkillXp : MonoBehaviour 
{
		public string skillName = "Elementargeschoss";
		public int toXp = 2;
		
		void OnEnable()
	{
		GameManager manager = transform.root.GetComponent<TutorialUpdates>().manager;
		foreach (SkillMin skill in manager.Player.SkillSet)
		{
			if (skill.mAnimation == skillName)
			{
				skill.mSkillXp = toXp;
			}
		}
	}
}
