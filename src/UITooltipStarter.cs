/*
 * A click or hover-enter starts mCallTo's tooltip for mSkillBuff, and hover-exit ends it.
 */
using UnityEngine;

public class UITooltipStarter : MonoBehaviour 
{
	public GUIFightOrganizer mCallTo;
	
	public SkillBuff mSkillBuff;
	
	//is there a tooltip?
	private void OnClick()
	{
		mCallTo.StartTooltip(mSkillBuff);
	}
	
	private void OnHover(bool hover)
	{
		if(hover)
			mCallTo.StartTooltip(mSkillBuff);
		else
			mCallTo.EndTooltip();
	}
}
