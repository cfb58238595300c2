// Stand-in for the UI kit's old-style slider (used as a bar).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}
