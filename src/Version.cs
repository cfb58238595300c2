using UnityEngine;

/// <summary>
/// Change this for every new version ^^
/// </summary>
public static class Version 
{
	public static int mainbuild = 1;
	public static int subbuild = 0;
	public static int buildversion = 0;
	
	public static string GetVersion()
	{
		// The build number is padded to two digits, e.g. 1, 0, 0 gives "Version 1.0.00".
		return "Version " + string.Format("{0:0}.{1:0}.{2:00}", mainbuild, subbuild, buildversion);
	}
}
