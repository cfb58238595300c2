using UnityEngine;

/// <summary>
/// The tooltip of a buff on the fight screen.
/// </summary>
public class GuiFightTooltip : MonoBehaviour
{
	public void ForceOutFadeImmedeately()
	{
		// TODO(issue 4)
	}
}
