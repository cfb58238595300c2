// Stand-in for a texture asset.
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
