/*
 * Holds a texture paired with an integer condition; it defines no behaviour of its own.
 */
using UnityEngine;

public class ImageByValue : MonoBehaviour {
	public Texture bild;
	public int condition;
}
