// Stand-in for a 2D texture asset.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
