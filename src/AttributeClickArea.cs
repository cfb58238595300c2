/*
 * Shows one attribute's tooltip at once on click, or after the pointer stays on it for 0.7
 * seconds, and fades the tooltip out when the hover ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttributeClickArea : MonoBehaviour
{
	public GuiList.Attrib attribute;
	public AttributeTooltip tooltipper;
	private bool hovered;

	private void OnClick()
	{
		Debug.Log("Clicked!");
		this.tooltipper.SetAttribute(this.attribute);
	}

	public void OnHover(bool hover)
	{
		this.hovered = hover;
		if (hover)
		{
			base.StartCoroutine(this.delay());
		}
		else
		{
			this.tooltipper.FadeOutImmediatly();
		}
	}

	private IEnumerator delay()
	{
		yield return new WaitForSeconds(0.7f);
		// Checked after the wait, so a hover that ended in the meantime shows nothing.
		if (this.hovered)
		{
			this.tooltipper.SetAttribute(this.attribute);
		}
	}
}
