/// <summary>
/// Title and description entries of the achievements; their order is the order Achievement sorts by.
/// </summary>
public static class AchievementLoca {

	/// <summary>
	/// Entries come in pairs, a title followed by its description, so every title has an even
	/// ordinal and its description the next one; inserting or removing an entry shifts the implicit
	/// values of all entries after it.
	/// </summary>
	public enum LocaEntries {
		Golddrop250Title, Golddrop250Desc, Golddrop1000Title, Golddrop1000Desc,
		Golddrop2500Title, Golddrop2500Desc, Golddrop5000Title, Golddrop5000Desc,
		Winstreak10Title, Winstreak10Desc, Winstreak25Title, Winstreak25Desc,
		Winstreak50Title, Winstreak50Desc, Winstreak75Title, Winstreak75Desc,
		Winstreak100Title, Winstreak100Desc, Earn50kTitle, Earn50kDesc,
		Earn5DiamondsTitle, Earn5DiamondsDesc, Earn10DiamondsTitle, Earn10DiamondsDesc,
		Earn20DiamondsTitle, Earn20DiamondsDesc, Earn50DiamondsTitle, Earn50DiamondsDesc,
		ReachLevel5Title, ReachLevel5Desc, ReachLevel25Title, ReachLevel25Desc,
		ReachLevel50Title, ReachLevel50Desc,
		/// <summary>
		/// Unlike the entries above, these pairs carry no number in their names.
		/// </summary>
		WinsTitle, WinsDesc, MoskitoTitle, MoskitoDesc, FrostwolfTitle, FrostwolfDesc,
		MushroomsTitle, MushroomsDesc, KriegswolfTitle, KriegswolfDesc, GoblinTitle, GoblinDesc,
		OrkSpaeherTitle, OrkSpaeherDesc, BrownieTitle, BrownieDesc, SkeletonTitle, SkeletonDesc,
		BossesTitle, BossesDesc, Dungeon1WinTitle, Dungeon1WinDesc, Dungeon2WinTitle, Dungeon2WinDesc,
		Dungeon3WinTitle, Dungeon3WinDesc, FountainsTitle, FountainsDesc, MerchantsTitle, MerchantsDesc,
		TreasuresTitle, TreasuresDesc, LearnedSkillsTitle, LearnedSkillsDesc, LoginsTitle, LoginsDesc
	}
}
