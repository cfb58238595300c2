using UnityEngine;
/// <summary>
/// Es reicht die Spielfigur auf dieses script zu setzen, der rest geht von alleine.
/// </summary>
public class LevelPlayer : MonoBehaviour 
{
	/// <summary>
	/// Levels the player once when the player object starts; a scene object named GameManager is
	/// required.
	/// </summary>
	void Start()
	{
		GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		manager.Player.LevelUp(false);
	}
}
