/*
 * Shared GameManager reference and showing flag that popup workers set while a popup is open.
 */
using UnityEngine;

public class PopupWorkerBase : MonoBehaviour {

	public GameManager manager;
	public bool showing;
	
}
