// Stand-in for the UI kit's text label.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int fontSize = 20;
	public int defaultFontSize = 20;
}
