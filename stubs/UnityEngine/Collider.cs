// Stand-in for a collider; only whether it is enabled matters.
namespace UnityEngine
{
	public class Collider : Behaviour
	{
	}
}
