using UnityEngine;

/// <summary>
/// The fight screen: both fighters' names, hit points and mana, the skills of the current turn,
/// the active buffs with their tooltip, and the label that Escape shows for mEscapeTime seconds.
/// Index 0 of each array is the player, 1 the monster.
/// </summary>
public class GUIFightOrganizer : MonoBehaviour
{
	public static GUIFightOrganizer instance;
	public GameManager mGameManager;
	public UILabel[] mName;
	public UILabel[] mLife;
	public UISlider[] mLifeBar;
	public UILabel[] mMana;
	public UISlider[] mManaBar;
	public UILabel[] mSkill;
	public UILabel mTurn;
	public UITooltipStarter[] mPlayerBuffs;
	public UITooltipStarter[] mMonsterBuffs;
	public GuiFightTooltip mTooltip;
	public UILabel mEscapeLabel;
	public float mEscapeTime = 2f;
	private float mEscapeUntil;

	void Awake()
	{
		instance = this;
		if (mGameManager == null)
			mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	void Update()
	{
		if (mEscapeLabel.gameObject.activeSelf && Time.time >= mEscapeUntil)
			mEscapeLabel.gameObject.SetActive(false);
	}

	public void UIUpdate()
	{
		Combat tCombat = mGameManager.encounter.GetComponent<Combat>();
		Combatant[] tFighters = { mGameManager.Player, tCombat.fighterTwo };
		CombatRound tRound = tCombat.GetCombatRound();
		for (int i = 0; i < 2; i++)
		{
			Combatant tFighter = tFighters[i];
			mName[i].text = tFighter.name;
			mLife[i].text = tFighter.HPNow + "/" + tFighter.GetMaxHP();
			mLifeBar[i].sliderValue = tFighter.GetMaxHP() > 0 ? (float)tFighter.HPNow / tFighter.GetMaxHP() : 0;
			mMana[i].text = tFighter.ManaNow + "/" + tFighter.totalManaPoints();
			mManaBar[i].sliderValue = tFighter.totalManaPoints() > 0 ? (float)tFighter.ManaNow / tFighter.totalManaPoints() : 0;
			mSkill[i].text = tRound != null ? GUILoca.Text(tFighter.SkillSet[tRound.GetTurn()].mSkillName) : string.Empty;
		}
		mTurn.text = tRound != null ? GUILoca.Text("Zug") + " " + (tRound.GetTurn() + 1) + "/" + tFighters[0].SkillSet.Length : string.Empty;
		ShowBuffs(mPlayerBuffs, tRound != null ? tRound.GetBimbo().fighterOneBuffs : new SkillBuff[0]);
		ShowBuffs(mMonsterBuffs, tRound != null ? tRound.GetBimbo().fighterTwoBuffs : new SkillBuff[0]);
	}

	/// <summary>
	/// One icon per active buff, named by its skill's animation as the skill icons are; the other
	/// icons are hidden.
	/// </summary>
	private void ShowBuffs(UITooltipStarter[] pIcons, SkillBuff[] pBuffs)
	{
		for (int i = 0; i < pIcons.Length; i++)
		{
			SkillBuff tBuff = i < pBuffs.Length ? pBuffs[i] : null;
			pIcons[i].mSkillBuff = tBuff;
			pIcons[i].gameObject.SetActive(tBuff != null);
			if (tBuff != null)
				pIcons[i].GetComponent<UISprite>().spriteName = tBuff.GetComponent<SkillMin>().mAnimation;
		}
	}

	/// <summary>
	/// Shows the buff's skill and the turns it has left.
	/// </summary>
	public void StartTooltip(SkillBuff pBuff)
	{
		if (pBuff == null)
			return;
		mTooltip.Show(GUILoca.Text(pBuff.GetComponent<SkillMin>().mSkillName),
			GUILoca.Text("BuffZuege") + " " + (pBuff.mDuration - pBuff.ActualRound));
	}

	public void EndTooltip()
	{
		mTooltip.FadeOut();
	}

	public void ShowEscapeLabel()
	{
		Debug.Log("No escape from a fight");
		mEscapeLabel.text = GUILoca.Text("KeinEntkommen");
		mEscapeLabel.gameObject.SetActive(true);
		mEscapeUntil = Time.time + mEscapeTime;
	}
}
