using UnityEngine;

/// <summary>
/// Counters of the skill tree achievements, kept on the GameManager object.
/// </summary>
public class SkilltreeAchievements : MonoBehaviour {

	public static SkilltreeAchievements Instance;

	public int Wins;
	public int BrownieKills;
	public int SkeletonKills;
	public int BossKills;
	public bool Dungeon1Win;
	public bool Dungeon2Win;
	public bool Dungeon3Win;
	public int FoundFountains;
	public int FoundMerchants;
	public int FoundTreasures;

	void Awake() {
		Instance = this;
	}

	// TODO(issue 10): each of these advances its achievement in the AchievementManager.
	public void IncLogins() { }
	public void IncrWins() { }
	public void IncrMoskito() { }
	public void IncFrostWolf() { }
	public void IncMushrooms() { }
	public void IncKriegswolf() { }
	public void IncGoblin() { }
	public void IncOrkSpaeher() { }
	public void IncrBosses() { }
	public void IncLearnedSkills(int pLearned) { }
}
