/*
 * When enabled, shows the player's level and localized race name, both read from the GameManager
 * found by name. Awake adds the PlayerLoca component, and Unity runs Awake before the first
 * OnEnable, so the component exists when OnEnable uses it.
 */
using UnityEngine;
using System;

/* UIMainMenu
 * Used to add Level and Race
 */
public class UIMainMenu : MonoBehaviour
{
	public GameManager mGameManager;

	public UILabel mLevelVal;
	public UILabel mRasseVal;
	
	private PlayerLoca loca;

	// Use this for initialization
	void Awake()
	{
		loca = gameObject.AddComponent<PlayerLoca>();
	}

	public void OnEnable()
	{
		mGameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		mLevelVal.text = mGameManager.Player.level.ToString();

		// A race outside the three cases leaves this key empty, and the empty key is still passed
		// to Loca.
		var lTempRace = String.Empty;
		switch (mGameManager.Player.race)
		{
			case Player.Race.Mensch:
				lTempRace = "Mensch";
				break;
			case Player.Race.Elf:
				lTempRace = "Elf";
				break;
			case Player.Race.Zwerg:
				lTempRace = "Zwerg";
				break;
			default:
				break;
		}
		
		mRasseVal.text = loca.Loca(lTempRace);
	}

}
