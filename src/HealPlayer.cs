using UnityEngine;

//Wird von allen Heilfallen als sciprt verwendet
public class HealPlayer : MonoBehaviour {
	/// <summary>
	/// Script used by every healing trap.
	/// </summary>
	private GameManager manager;

	// Each time the fountain shows, hit points and mana go back to their maximum.
	void OnEnable() {
		manager = GameManager.Instance();
		manager.Player.HPNow = manager.Player.GetMaxHP();
		manager.Player.ManaNow = manager.Player.totalManaPoints();
	}
}
