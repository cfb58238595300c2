/*
 * Shows a localized name, description and icon for one attribute in a panel that fades in and out.
 * SetAttribute activates the object, restarts the timer and fills the labels. FixedUpdate raises
 * the panel alpha until the stay time passes or a fade-out is asked for, then lowers it and
 * deactivates the object once it is nearly transparent. While it is active, particle systems under
 * its parent are hidden.
 */
using UnityEngine;

public class AttributeTooltip : MonoBehaviour
{
	public UILabel mName;
	public UILabel mDesc;
	public UISprite mAttribIcon;
	public float mStart;
	public bool mFadeOut;
	private ParticleSystem[] ps;
	public float mStaytime = 7f;

	private void Start()
	{
	}

	public void SetAttribute(GuiList.Attrib pAttribute)
	{
		base.gameObject.SetActive(true);
		this.mStart = Time.time;
		this.mFadeOut = false;
		GUILoca.GuiContent nameText;
		GUILoca.GuiContent descText;
		switch (pAttribute)
		{
		case GuiList.Attrib.Ausdauer:
			nameText = GUILoca.GuiContent.AttributeEndurance;
			descText = GUILoca.GuiContent.AttributeEnduranceDesc;
			this.mAttribIcon.spriteName = "Sta";
			break;
		case GuiList.Attrib.Initiative:
			nameText = GUILoca.GuiContent.AttributeInitiative;
			descText = GUILoca.GuiContent.AttributeInitiativeDesc;
			this.mAttribIcon.spriteName = "Ini";
			break;
		case GuiList.Attrib.Intelligenz:
			nameText = GUILoca.GuiContent.AttributeIntelligence;
			descText = GUILoca.GuiContent.AttributeIntelligenceDesc;
			this.mAttribIcon.spriteName = "Int";
			break;
		case GuiList.Attrib.Resistenz:
			nameText = GUILoca.GuiContent.AttributeResistance;
			descText = GUILoca.GuiContent.AttributeResistanceDesc;
			this.mAttribIcon.spriteName = "Res";
			break;
		case GuiList.Attrib.Ruestung:
			nameText = GUILoca.GuiContent.AttributeArmor;
			descText = GUILoca.GuiContent.AttributeArmorDesc;
			this.mAttribIcon.spriteName = "Arm";
			break;
		case GuiList.Attrib.Schaden:
			nameText = GUILoca.GuiContent.AttributeDamage;
			descText = GUILoca.GuiContent.AttributeDamageDesc;
			this.mAttribIcon.spriteName = "Dmg";
			break;
		case GuiList.Attrib.Staerke:
			nameText = GUILoca.GuiContent.AttributeStrength;
			descText = GUILoca.GuiContent.AttributeStrengthDesc;
			this.mAttribIcon.spriteName = "Str";
			break;
		// Any other attribute falls back to the endurance texts and icon.
		default:
			nameText = GUILoca.GuiContent.AttributeEndurance;
			descText = GUILoca.GuiContent.AttributeEnduranceDesc;
			this.mAttribIcon.spriteName = "Sta";
			break;
		}
		// GUILoca is added on first use so the three lookups below have a component to call.
		if (!base.GetComponent<GUILoca>())
		{
			base.gameObject.AddComponent<GUILoca>();
		}
		// A description label that has an IlluminatedLabel gets its text through SetText instead
		// of the text property.
		if (this.mDesc.GetComponent<IlluminatedLabel>() != null)
		{
			this.mDesc.GetComponent<IlluminatedLabel>().SetText(base.GetComponent<GUILoca>().LocaGui(descText));
		}
		else
		{
			this.mDesc.text = base.GetComponent<GUILoca>().LocaGui(descText);
		}
		this.mName.text = base.GetComponent<GUILoca>().LocaGui(nameText);
	}

	public void FadeOutImmediatly()
	{
		this.mFadeOut = true;
	}

	private void FixedUpdate()
	{
		// With the default stay time of 7 seconds, fading starts 7 seconds after the last
		// SetAttribute.
		if (Time.time > this.mStart + this.mStaytime)
		{
			this.mFadeOut = true;
		}
		if (this.mFadeOut)
		{
			// Fading out runs at 3 alpha per second, twice the fade-in rate, so a full panel
			// vanishes in about a third of a second.
			base.GetComponent<UIPanel>().alpha -= 3f * Time.deltaTime;
			if (base.GetComponent<UIPanel>().alpha < 0f)
			{
				base.GetComponent<UIPanel>().alpha = 0f;
			}
		}
		else
		{
			base.GetComponent<UIPanel>().alpha += 1.5f * Time.deltaTime;
		}
		// Deactivating runs OnDisable, which resets alpha to 0, so the next SetAttribute fades in
		// from nothing.
		if (base.GetComponent<UIPanel>().alpha < 0.001f)
		{
			base.gameObject.SetActive(false);
		}
	}

	public void OnClick()
	{
		this.mFadeOut = true;
	}

	private void OnEnable()
	{
		this.ps = base.transform.parent.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < this.ps.Length; i++)
		{
			this.ps[i].gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		base.GetComponent<UIPanel>().alpha = 0f;
		if (this.ps != null)
		{
			for (int i = 0; i < this.ps.Length; i++)
			{
				this.ps[i].gameObject.SetActive(true);
			}
		}
	}
}
