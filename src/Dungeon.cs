using UnityEngine;

/// <summary>
/// A dungeon (prefabs in GameManager.dungeons): its encounters level by level, its chances and its music.
/// </summary>
public class Dungeon : MonoBehaviour
{
	public string dungeonName;
	public int levelRequirement;
	public int mTravelPrice;
	public int chanceOfFountain;
	public int chanceOfMerchant;
	public int chanceOfTreasure;
	public Player player;
	private GameManager mManager;
	private int mDungeonLevel = 1;
	private int mSpawnIndex;

	public GameManager Manager
	{
		get { return mManager; }
		set { mManager = value; }
	}

	public int GetDungeonLevel()
	{
		return mDungeonLevel;
	}

	public void SetDungeonProgress(int pLevel, int pSpawnIndex)
	{
		mDungeonLevel = pLevel;
		mSpawnIndex = pSpawnIndex;
	}

	public void DoNextEncounter(bool pProceedLevel)
	{
		// TODO(issue 5)
	}

	public void EndOfDungeon(bool pToMainMenu, bool pLeftEarly)
	{
		// TODO(issue 5)
	}

	public void StopMusic()
	{
		// TODO(issue 5)
	}

	public void ResumeMusic(int pTheme)
	{
		// TODO(issue 5)
	}

	public void PlayDungeonTheme()
	{
		// TODO(issue 5)
	}

	public void PlaySubBossTheme()
	{
		// TODO(issue 5)
	}

	public void PlayFinalBossTheme()
	{
		// TODO(issue 5)
	}
}
