// Stand-in for the operating system's language.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		German,
	}
}
