// Stand-in for the link to the store client, which does not run here: Instance and SteamInterface stay null.
public class SteamLink
{
	public static SteamLink Instance;
	public static SteamInterface SteamInterface;

	public void SetStat(string id, int value, int max, int steps) { }

	public static class LeaderBoard
	{
		public static void UploadScore(int score, string board) { }
	}
}
