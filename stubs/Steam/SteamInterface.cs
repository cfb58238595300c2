// Stand-in for the store client's interface; never created here.
public class SteamInterface
{
	public class StatsApi
	{
		public void SetAchievement(string id) { }
		public void StoreStats() { }
	}

	public StatsApi Stats = new StatsApi();
}
