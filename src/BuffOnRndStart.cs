/*
 * Caches the sibling SkillMin and SkillBuff in Start; nothing else in this class reads them.
 */
using UnityEngine;

public class BuffOnRndStart : MonoBehaviour 
{
	private SkillMin homeSkill;
	private SkillBuff homeBuff;
	
	void Start () 
	{
		homeSkill = gameObject.GetComponent<SkillMin>();
		homeBuff = gameObject.GetComponent<SkillBuff>();
	}
	

}
