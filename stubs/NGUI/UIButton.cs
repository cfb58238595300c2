// Stand-in for the UI kit's button; a disabled button takes no clicks.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}
