/*
 * Combat runs a fight between the player, taken from GameManager, and the Monster on the same
 * object. Start fills each fighter's empty skill slots with that fighter's autoHit and makes the
 * two fighters each other's opponent. When the phase reaches initBattle, Update calls Fight, which
 * creates one CombatRound from Resources and gives it to both fighters. Every frame, Update also
 * slides two shadow objects toward the fighters. EndCombatRound tears the round down, clears buffs
 * and mana, and then either returns to skill assignment or shows the aftermath.
 */
using UnityEngine;


public class Combat:Encounter 
{
	public CombatPhase combatPhase=CombatPhase.preEncounter;
	public SkillMin[] fighterOneSkills;
	public SkillMin[] fighterTwoSkills;
	Texture2D[] skillConcealer;
	CombatRound combatRound;
	public GameObject[] shadow;
	public GameManager manager;

	public enum CombatPhase{preEncounter,assignSkills,initBattle,battle,aftermath};
			
	public Combatant FighterOne {
			get { return fighterOne; }
			set { fighterOne = value; }
	}
	
	public Combatant FighterTwo {
			get { return fighterTwo; }
			set { fighterTwo = value; }
	}

	// Use this for initialization
	void Start () 
	{	
		manager=GameObject.Find("GameManager").GetComponent<GameManager>();
		//use game manager's references instead
		fighterOne = manager.Player;
		fighterOne.resetIdle();

		fighterOneSkills = fighterOne.SkillSet;
	
		if(GetComponent<Monster>())
			fighterTwo = GetComponent<Monster>();
		// If there is no Monster component, fighterTwo keeps whatever value it already holds.
		fighterTwoSkills = fighterTwo.SkillSet;
		SetOpponents();
		CompleteTheSet();
		shadow = manager.shadow;
	
	}

	public void SetFighterOneSkills(SkillMin[] skillList)
	{
		fighterOneSkills = skillList;
		
	}
	 
	public void SetFighterTwoSkills(SkillMin[] skillList)
	{
		fighterTwoSkills = skillList;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(combatPhase==CombatPhase.preEncounter)
		{
		}
		if(combatPhase==CombatPhase.assignSkills)
		{
		}
		if(combatPhase==CombatPhase.initBattle)
		{
			Fight ();
			// The phase moves to battle straight away, so Fight runs only once each time the phase
			// is set to initBattle.
			combatPhase=CombatPhase.battle;
		}
		if(combatPhase==CombatPhase.aftermath)
		{
			
		}

		// Each shadow moves along x at 20 units per second toward its fighter's head, reversing
		// whenever it passes it, so it settles within one frame's step.
		if (fighterOne.GetHead().x < shadow[0].transform.position.x) {
			shadow[0].transform.Translate(-Vector3.right * Time.deltaTime * 20);
		}
		if (fighterOne.GetHead().x > shadow[0].transform.position.x) {
			shadow[0].transform.Translate(Vector3.right * Time.deltaTime * 20);
		}
		
		
		if (fighterTwo.GetHead().x < shadow[1].transform.position.x) {
			shadow[1].transform.Translate(-Vector3.right * Time.deltaTime * 20);
		}
		if (fighterTwo.GetHead().x > shadow[1].transform.position.x) {
			shadow[1].transform.Translate(Vector3.right * Time.deltaTime * 20);
		}


	}

	void SetOpponents()
	{
		fighterOne.SetOpponent(fighterTwo);
		fighterTwo.SetOpponent(fighterOne);
	}
	
	public void Fight()
	{
		// Unity's null check treats a destroyed round as null, so a new round can be created after
		// EndCombatRound.
		if(combatRound==null)
		{
			combatRound=(CombatRound)Instantiate(Resources.Load("CombatRound",typeof(CombatRound)));
			combatRound.combat=this;
			fighterOne.SetCombatRound(combatRound);
			fighterTwo.SetCombatRound(combatRound);
		}
	}
	
	public void EndCombatRound()
	{
		if(combatRound!=null)
		{ 
			Debug.Log("EndCombatRound() called");
			GameManager manager=GameObject.Find("GameManager").GetComponent<GameManager>();
			
			//more buffs will always be final in turn order, as their damage multipliers are set post-hit,
			//And all other forms of damage are nullified, once something else is set. IE, 10% of all magical damage is nulified when a new combat round starts,
			//but more buffs prevents this, by reploying its damage multiplier, AFTER all hits resolve.
			combatRound.GetBimbo().EndTurnBuffCheck(fighterOne);
			combatRound.GetBimbo().EndTurnBuffCheck(fighterTwo);
			// The counters and mana are reset only after both end-turn buff checks have seen the
			// state of the round that just finished.
			fighterOne.ResetBuffCounters();
			fighterTwo.ResetBuffCounters();
			fighterOne.manaUsed=0;
			fighterTwo.manaUsed=0;
			combatRound.GetBimbo().RemoveAllBuffs();
			// Both the round's GameObject and the component itself are destroyed.
			Destroy(combatRound.gameObject);
			Destroy(combatRound);

			Debug.Log("and player has "+fighterOne.HPNow+" hp");
			// The fight continues only while both fighters have HP above zero and the player has
			// no StayDead component.
			if(fighterOne.HPNow>0 && fighterTwo.HPNow>0 && !(fighterOne.GetComponent<StayDead>()))
			{
				fighterOne.resetIdle();
				fighterTwo.resetIdle();

				Debug.Log("Both fighters still have health!");
				
				combatPhase=CombatPhase.assignSkills;	
			
				manager.ShowPreFightMenu();
				// The name is the monster's level followed by the fighter's name; for example,
				// level 3 and "Slime" give "3 Slime".
				manager.FillEncounterName(GetComponent<Monster>().level.ToString()+" "+fighterTwo.name);
			}
			else 
			{
				Debug.Log("End combat now!");
				// StayDead is removed here, so the check above no longer sees it afterwards.
				Destroy(fighterOne.GetComponent<StayDead>());

				fighterOne.resetIdle();
				manager.getPostFightGUI().GetComponent<UIPostfightState>().state=UIPostfightState.PostFightState.AfterBattle;
				manager.ShowCombatAftermath();
			}
		}
		
	
	}
	


	public void CompleteTheSet()
	{
		// Null slots are replaced with the fighter's autoHit, so every slot in each skill array
		// holds a skill.
		for(int i=0;i<fighterOneSkills.Length;i++)
		{
			if(fighterOneSkills[i]==null)
			{
				fighterOneSkills[i]=fighterOne.autoHit;
			}
			
		}
		for(int i=0;i<fighterTwoSkills.Length;i++)
		{
			if(fighterTwoSkills[i]==null)
			{
				fighterTwoSkills[i]=fighterTwo.autoHit;
			}
			
		}
	}
	

	public void MakeElite()
	{
		Debug.Log ("Monster should be elite. Not coded yet");
	}

	
	public CombatRound GetCombatRound()
	{
		return combatRound;
	}
}
