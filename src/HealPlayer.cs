using UnityEngine;

//Wird von allen Heilfallen als sciprt verwendet
public class HealPlayer : MonoBehaviour {
	/// <summary>
	/// Script used by every healing trap.
	/// </summary>
	private GameManager manager;
}
