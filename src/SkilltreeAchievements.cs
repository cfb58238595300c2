using UnityEngine;

/// <summary>
/// Counters of the skill tree achievements, kept on the GameManager object. Each counter is the
/// saved progress of the achievement it stands for (per profile, cleared with the achievements),
/// except Wins and BossKills: they count every won fight and boss, the tutorial's too, under their
/// own profile keys, while IncrWins and IncrBosses move the achievements.
/// </summary>
public class SkilltreeAchievements : MonoBehaviour {

	public static SkilltreeAchievements Instance;

	public int Wins {
		get { return PlayerPrefs.GetInt("Profile" + GameManager.profile + "Wins"); }
		set { PlayerPrefs.SetInt("Profile" + GameManager.profile + "Wins", value); }
	}
	public int BossKills {
		get { return PlayerPrefs.GetInt("Profile" + GameManager.profile + "BossKills"); }
		set { PlayerPrefs.SetInt("Profile" + GameManager.profile + "BossKills", value); }
	}
	public int BrownieKills { get { return Count("Brownie"); } set { Move("Brownie", value); } }
	public int SkeletonKills { get { return Count("Skeleton"); } set { Move("Skeleton", value); } }
	public bool Dungeon1Win { get { return Count("Dungeon1Win") > 0; } set { Move("Dungeon1Win", value ? 1 : 0); } }
	public bool Dungeon2Win { get { return Count("Dungeon2Win") > 0; } set { Move("Dungeon2Win", value ? 1 : 0); } }
	public bool Dungeon3Win { get { return Count("Dungeon3Win") > 0; } set { Move("Dungeon3Win", value ? 1 : 0); } }
	public int FoundFountains { get { return Count("Fountains"); } set { Move("Fountains", value); } }
	public int FoundMerchants { get { return Count("Merchants"); } set { Move("Merchants", value); } }
	public int FoundTreasures { get { return Count("Treasures"); } set { Move("Treasures", value); } }

	void Awake() {
		Instance = this;
	}

	public void IncLogins() { Move("Logins", -1); }
	public void IncrWins() { Move("Wins", -1); }
	public void IncrMoskito() { Move("Moskito", -1); }
	public void IncFrostWolf() { Move("Frostwolf", -1); }
	public void IncMushrooms() { Move("Mushrooms", -1); }
	public void IncKriegswolf() { Move("Kriegswolf", -1); }
	public void IncGoblin() { Move("Goblin", -1); }
	public void IncOrkSpaeher() { Move("OrkSpaeher", -1); }
	public void IncrBosses() { Move("Bosses", -1); }
	public void IncLearnedSkills(int pLearned) { Move("LearnedSkills", pLearned); }

	/// <summary>
	/// The achievement's saved progress, 0 before its first step.
	/// </summary>
	private int Count(string pId) {
		return System.Math.Max(0, GetComponent<AchievementManager>().GetAchievementProgress(pId));
	}

	/// <summary>
	/// One step of the achievement, or its progress set to pValue unless that is -1. Reaching
	/// maxValue grants it with its popup (AchievementManager.IncrementAchievement).
	/// </summary>
	private void Move(string pId, int pValue) {
		Debug.Log("Skilltree achievement " + pId + " moves");
		GetComponent<AchievementManager>().IncrementAchievement(pId, 1, pValue);
	}
}
