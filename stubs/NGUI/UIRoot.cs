// Stand-in for the root of a UI screen.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
