// Stand-in for the UI kit's sprite: an image named by spriteName.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public void MakePixelPerfect() { }
}
