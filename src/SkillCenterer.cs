/*
 * On click, centers the skill grid on the tile whose skill's mAnimation equals the text of this
 * object's SkillName.mSkill. Dragging shows this object's children, and ending a drag hides them
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillCenterer : MonoBehaviour {
	public UICenterOnChild center;
	public UIGrid grid;
	private UISkillShouter shouter;
    /// <summary>
    /// Static, so it is shared by every instance: any instance's OnDragEnd hides the children
    /// gathered by all of them.
    /// </summary>
    static private List<GameObject> bgSprites = new List<GameObject>();
	// Use this for initialization
	void Awake () {
		shouter = grid.GetComponent<UISkillShouter>();
	}

    void OnDragStart()
	{
		foreach(Transform trans in transform)
		{
			trans.gameObject.SetActive(true);
            bgSprites.Add(trans.gameObject);
		}
	}

	void OnDragEnd()
	{
        foreach (GameObject sprite in bgSprites)
        {
            sprite.SetActive(false);
        }
        bgSprites = new List<GameObject>();
	}
	
	void OnClick()
	{
		CenterOn();
	}
	
	public void CenterOn()
	{
		string ani = GetComponent<SkillName>().mSkill.ToString();

        Debug.Log("Skillani is: " + ani);

		ShowcaseSkill[] mySkills = grid.GetComponentsInChildren<ShowcaseSkill>();
		foreach(ShowcaseSkill mySkillObject in mySkills)
		{
            Debug.Log("Ani: " + mySkillObject.MSkill.mAnimation);
			// Only the first matching tile is centered.
			if(mySkillObject.MSkill.mAnimation == ani)
			{

				center.CenterOn(mySkillObject.transform);
				break;
			}
		}
	}
}
