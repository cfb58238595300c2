/*
 * Sets up an enemy combatant: Awake localizes its name, Start reports level and name to the
 * GameManager, and AdjustByLevel or MakeElite rescale hit points and may swap in the elite skill
 * set.
 */
using UnityEngine;

public class Monster : Combatant {
	
	public SkillMin[] eliteSkillSet;
	public bool elite;
	
	protected void Awake () {
		CombatantAwake();
		gameObject.AddComponent("MonsterLoca");
        this.gameObject.name = name;
        name = GetComponent<MonsterLoca>().Loca( name );
	}
	
	void Start () {
		GameObject.Find("GameManager").GetComponent<GameManager>().FillEncounterName(level+" "+name);
		eFloor = GameObject.Find("Monsterfloor").GetComponent<Transform>();
	}
	
	public void AdjustByLevel (int newLevel)
	{
		level = newLevel;
		AdjustByLevel();
		if(elite)
			EliteHP();
		else
			DetermineHitPoints();
		if(equipment.weaponSlot != null)
		{	
			equipment.weaponSlot.SetDamageRange(level);
		}
		
		if(!elite && level>30 && eliteSkillSet.Length > 0)
		{
			SkillSet = eliteSkillSet;
		}
	}
	
	public void MakeElite ()
	{
		elite = true;	
		EliteHP();
		if(eliteSkillSet.Length > 0)
		{
			SkillSet = eliteSkillSet;
		}
	}
	
	void DetermineHitPoints ()
	{
		Debug.Log("Monster Hitpoints adjusted to Normal!");
		hitPoints = totalEndurance()*(1 + GetLevelFactor());
		HPNow = hitPoints;
	}
	void EliteHP ()
	{
		Debug.Log("Monster Hitpoints adjusted to Elite!");
		// With totalEndurance() at 10 and a level factor of 1, normal HP is 20 and elite HP is 30;
		// both paths also refill HPNow.
		hitPoints = totalEndurance()*(2 + GetLevelFactor());
		HPNow = hitPoints;
	}
}
