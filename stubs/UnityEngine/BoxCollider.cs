// Stand-in for a box collider.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
