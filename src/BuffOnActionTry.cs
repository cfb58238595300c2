using UnityEngine;

public class BuffOnActionTry : MonoBehaviour 
{ 
	/// <summary>
	/// Skill types this buff forbids the affected combatant from using.
	/// </summary>
	public SkillList.SkillType[] mBlockedType; // THE SKILL LIST
    
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Returns false if any of the skill's types is in mBlockedType, and true for an empty array.
	/// </summary>
	public bool OnActionTry(SkillList.SkillType[] pSkillType)
	{
		bool result = true;

        for (int t = 0; t < pSkillType.Length; t++)
        {
           
            for (int b = 0; b < mBlockedType.Length; b++)
            {
                if (mBlockedType[b] == pSkillType[t])
                    result = false;
            }
        }
		return result;
	}
}
