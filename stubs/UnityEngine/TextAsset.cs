// Stand-in for a text file loaded from the resources.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}
}
