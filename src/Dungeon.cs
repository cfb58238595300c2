using UnityEngine;

/// <summary>
/// A dungeon (prefabs in GameManager.dungeons): its encounters level by level, its chances and its music.
/// </summary>
public class Dungeon : MonoBehaviour
{
	public string dungeonName;
	public int levelRequirement;
	public int mTravelPrice;
	// Percent chances of a special encounter after a won fight (ButtonEventCall rolls them).
	public int chanceOfFountain;
	public int chanceOfMerchant;
	public int chanceOfTreasure;
	public Player player;
	// The other levels spawn one of mMonsters; ActiveDungeonSpawnIndex remembers which.
	public Monster[] mMonsters;
	// Ascending; the boss of the last boss level is the dungeon's last boss.
	public int[] mBossLevels;
	public Boss[] mBosses;
	// Every mEliteEvery-th level that has no boss meets an elite.
	public int mEliteEvery = 5;
	// The background of a fight, with the "Monsterfloor" the monster stands on.
	public GameObject mScenario;
	// 0 the dungeon theme, 1 the sub boss theme, 2 the final boss theme.
	public AudioSource[] mThemes;
	private GameManager mManager;
	private int mDungeonLevel = 1;
	private int mSpawnIndex = -1;

	public GameManager Manager
	{
		get { return mManager; }
		set { mManager = value; }
	}

	public int GetDungeonLevel()
	{
		return mDungeonLevel;
	}

	/// <summary>
	/// Runs the frame after GameManager.StartDungeon, so a resumed run has its level and spawn set by
	/// SetDungeonProgress before the first encounter is made.
	/// </summary>
	void Start()
	{
		Debug.Log("Entering " + dungeonName + " at level " + mDungeonLevel);
		mManager.SetLastBoss(mBosses[mBosses.Length - 1].GetComponent<Encounter>());
		PlayDungeonTheme();
		DoNextEncounter(false);
	}

	public void SetDungeonProgress(int pLevel, int pSpawnIndex)
	{
		mDungeonLevel = pLevel;
		mSpawnIndex = pSpawnIndex;
	}

	private bool IsBossLevel(int pLevel)
	{
		return System.Array.IndexOf(mBossLevels, pLevel) >= 0;
	}

	private bool IsEliteLevel(int pLevel)
	{
		return pLevel % mEliteEvery == 0 && !IsBossLevel(pLevel);
	}

	/// <summary>
	/// Makes the encounter of the next level (or of this one again, keeping its monster), saves the
	/// progress and shows the pre-fight screen.
	/// </summary>
	public void DoNextEncounter(bool pProceedLevel)
	{
		if (pProceedLevel)
		{
			mDungeonLevel++;
			mSpawnIndex = -1;
		}

		Monster tPrefab;
		if (IsBossLevel(mDungeonLevel))
		{
			tPrefab = mBosses[System.Array.IndexOf(mBossLevels, mDungeonLevel)];
		}
		else
		{
			if (mSpawnIndex < 0 || mSpawnIndex >= mMonsters.Length)
				mSpawnIndex = Random.Range(0, mMonsters.Length);
			tPrefab = mMonsters[mSpawnIndex];
		}

		// The scenario comes first: the monster looks up its "Monsterfloor" when it starts.
		mManager.scenario = (GameObject)Instantiate(mScenario);
		Monster tMonster = (Monster)Instantiate(tPrefab);
		// The first monsters stand at the level the dungeon requires.
		tMonster.AdjustByLevel(mDungeonLevel + levelRequirement - 1);
		if (IsEliteLevel(mDungeonLevel))
			tMonster.MakeElite();
		Encounter tEncounter = tMonster.GetComponent<Encounter>();
		tEncounter.fighterOne = player;
		tEncounter.fighterTwo = tMonster;
		mManager.encounter = tEncounter;
		Debug.Log(dungeonName + " level " + mDungeonLevel + ": " + tMonster.name + (tMonster.elite ? " (elite)" : ""));

		PlayerPrefs.SetInt("Profile" + GameManager.profile + "ActiveDungeonLevel", mDungeonLevel);
		PlayerPrefs.SetInt("Profile" + GameManager.profile + "ActiveDungeonSpawnIndex", mSpawnIndex);
		string tTopKey = "Profile" + GameManager.profile + TopLevelKey();
		if (PlayerPrefs.GetInt(tTopKey) < mDungeonLevel)
			PlayerPrefs.SetInt(tTopKey, mDungeonLevel);

		mManager.ShowPreFightMenu();
	}

	private string TopLevelKey()
	{
		switch (dungeonName)
		{
			case "Hoehle": return "TopCaveLevel";
			case "Verlies": return "TopCatacombsLevel";
			default: return "TopWoodLevel";
		}
	}

	/// <summary>
	/// pToMainMenu leaves to the city (the end screen's button); otherwise the end screen shows,
	/// after a retreat (pLeftEarly), a death or the last boss.
	/// </summary>
	public void EndOfDungeon(bool pToMainMenu, bool pLeftEarly)
	{
		Debug.Log("End of " + dungeonName + " at level " + mDungeonLevel + ", to the city: " + pToMainMenu + ", left early: " + pLeftEarly);
		StopMusic();
		if (pToMainMenu)
		{
			mManager.ShowMainMenu(false);
			Destroy(gameObject);
		}
		else
		{
			mManager.ShowGameOverScreen();
		}
	}

	public void StopMusic()
	{
		foreach (AudioSource tTheme in mThemes)
			tTheme.Stop();
	}

	/// <summary>
	/// Plays the theme unless it is already playing, so returning to a screen does not restart it.
	/// </summary>
	public void ResumeMusic(int pTheme)
	{
		if (!mThemes[pTheme].isPlaying)
			PlayTheme(pTheme);
	}

	public void PlayDungeonTheme()
	{
		PlayTheme(0);
	}

	public void PlaySubBossTheme()
	{
		PlayTheme(1);
	}

	public void PlayFinalBossTheme()
	{
		PlayTheme(2);
	}

	private void PlayTheme(int pTheme)
	{
		StopMusic();
		if (PlayerPrefs.HasKey("OptionMusicVolume"))
			mThemes[pTheme].volume = PlayerPrefs.GetFloat("OptionMusicVolume");
		mThemes[pTheme].Play();
	}
}
