/*
 * Forces the assigned fight tooltip to fade out at once when clicked.
 */
using UnityEngine;


public class CloseBuffTooltip : MonoBehaviour
{
	public GuiFightTooltip tooltip;

	// Unity Event Handler:
	private void OnClick()
	{
		this.tooltip.ForceOutFadeImmedeately();
	}
}
