// Stand-in for the UI kit's drag forwarder to a scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
