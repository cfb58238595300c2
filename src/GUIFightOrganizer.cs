using UnityEngine;

/// <summary>
/// The fight screen: bars, buff icons and their tooltips, the escape label.
/// </summary>
public class GUIFightOrganizer : MonoBehaviour
{
	public static GUIFightOrganizer instance;
	public GameManager mGameManager;

	void Awake()
	{
		instance = this;
	}

	public void UIUpdate()
	{
		// TODO(issue 4)
	}

	public void StartTooltip(SkillBuff pBuff)
	{
		// TODO(issue 4)
	}

	public void EndTooltip()
	{
		// TODO(issue 4)
	}

	public void ShowEscapeLabel()
	{
		// TODO(issue 4)
	}
}
