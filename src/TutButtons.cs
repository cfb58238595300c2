using UnityEngine;

/// <summary>
/// Tutorial button a SequentialEvent can click, or the player clicks: skip the tutorial, pick the
/// race, start the guided fight or end the tutorial.
/// </summary>
public class TutButtons : MonoBehaviour {

	public enum TutFunction {
		Skip,
		PickRace,
		StartFight,
		EndTutorial
	}

	public TutFunction tutFunction;
	// PickRace: 1 Mensch, 2 Elf, 3 Zwerg, as ButtonEventCall.PickRace.
	public int affectedValue = -1;
	// StartFight: the tutorial's dungeon, named "Tutorial" so that ManagerPreStart drops it.
	public Dungeon mDungeon;

	void OnClick() {
		ClickMe();
	}

	public void ClickMe() {
		GameManager tManager = GameManager.Instance();
		Debug.Log("Tutorial button " + tutFunction);
		switch (tutFunction) {
		case TutFunction.Skip:
			// ManagerPreStart hides the tutorial, stores TutorialDone and goes on to the race
			// choice; ShowMainMenu then hands out the starter kit of a skipped tutorial.
			tManager.tutSkipped = true;
			tManager.ManagerPreStart();
			break;

		case TutFunction.PickRace:
			string tRace;
			switch (affectedValue) {
			case 2: tRace = "Elf"; break;
			case 3: tRace = "Zwerg"; break;
			default: tRace = "Mensch"; break;
			}
			PlayerPrefs.SetString("Profile" + GameManager.profile + "CharacterRace", tRace);
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "CharacterLevel", 1);
			Player tPlayer = (Player)Instantiate(Resources.Load(tRace, typeof(Player)));
			tPlayer.GiveManager(tManager);
			tManager.Player = tPlayer;
			// The first skill and weapon, as a first load gives them.
			SkillMin tSkill = Instantiate(Resources.Load("PlayerSkills/Elementargeschoss", typeof(SkillMin))) as SkillMin;
			tSkill.transform.parent = tPlayer.mSkills;
			tPlayer.EquipSkill(tSkill, 0);
			Weapon tWeapon = Instantiate(Resources.Load("StarterWeapon", typeof(Weapon))) as Weapon;
			tWeapon.transform.parent = tPlayer.mInventory;
			tPlayer.EquipGear(tWeapon);
			tPlayer.InitializeHitPoints();
			tPlayer.InitializeManaPoints();
			FinishMyEvent();
			break;

		case TutFunction.StartFight:
			// The dungeon makes its first encounter when it starts and shows the pre-fight screen.
			tManager.dungeon = mDungeon;
			mDungeon.Manager = tManager;
			mDungeon.player = tManager.Player;
			mDungeon.gameObject.SetActive(true);
			break;

		case TutFunction.EndTutorial:
			// The tutorial's player is saved and left behind; ManagerStart loads it again as the
			// profile's player and opens the city.
			tManager.InitSaver();
			tManager.saver.SavePlayer();
			tManager.saver.SavePlayerSkills();
			tManager.saver.SavePlayerItems();
			tManager.saver.SaveEquipment();
			Destroy(tManager.Player.gameObject);
			if (tManager.dungeon != null)
				tManager.dungeon.StopMusic();
			PlayerPrefs.SetInt("Profile" + GameManager.profile + "TutorialDone", 1);
			tManager.ManagerPreStart();
			break;
		}
	}

	// A button inside a tutorial step finishes that step once it has done its part.
	private void FinishMyEvent() {
		SequentialEvent tEvent = NGUITools.FindInParents<SequentialEvent>(gameObject);
		if (tEvent != null)
			tEvent.Finished = true;
	}
}
