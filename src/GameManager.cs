/*
 * Runs the game's screen flow, action-point timer and per-profile progress from one MonoBehaviour
 * whose static instance other code reaches through Instance(). Awake sets the time scale and
 * language, picks screen variants from a stored aspect ratio, and then either shows profile
 * selection or calls ManagerPreStart, which starts the tutorial or calls ManagerStart to load
 * globals and the save and to start action-point regeneration. Screens are UIRoot objects, mostly
 * instantiated from prefabs on first use; most Show methods call BlankGUI first so that one screen
 * is active, and several record the screen to return to. A dungeon run goes StartDungeon,
 * ShowPreFightMenu, StartCombat, ShowCombatAftermath and EndEncounter, which hands control back to
 * the dungeon object. Progress flags and one-time dialogs are kept in PlayerPrefs under keys built
 * as "Profile" + profile + a name.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Selects which profile's PlayerPrefs keys are read and written. Because it is static, the
    /// value carries over when a scene is loaded again; Awake replaces it with the stored
    /// "ProfileLoaded" value when that key exists.
    /// </summary>
    public static int profile = 1;

    /// <summary>
    /// Awake maps this to Time.timeScale: slow is 0.5, fast is 2, and normal or any other value is
    /// 1.
    /// </summary>
    public enum GameSpeed
    {
        slow,
        normal,
        fast
    }

    /// <summary>
    /// Set by each Awake; if it is already non-null at that point, the new manager sets
    /// reloadedFlag.
    /// </summary>
    private static GameManager instance;
    public Language language;

    /// <summary>
    /// SetLanguage chooses the member from a string, and any string it does not list, "Deutsch"
    /// included, ends up as Deutsch.
    /// </summary>
    public enum Language{
    	English,
        Deutsch,
        Dothraki,
        SwedishChef,
        Germanish
    }
    
    public Player player;
    public Dungeon dungeon;
    /// <summary>
    /// Read by the combat methods, and destroyed together with scenario when the player returns to
    /// the main or dungeon menu from a fight.
    /// </summary>
    public Encounter encounter;
    public GameObject scenario;

    /// <summary>
    /// Templates for the screens. The matching gui field is filled on first use by instantiating
    /// the template, except for main menu, skills, pre-fight and post-fight, where Awake stores the
    /// referenced object itself, so the two fields name the same object.
    /// </summary>
    public UIRoot prefabGuiMainMenu;
    public UIRoot prefabGuiDungeonMenu;
    public UIRoot prefabGuiPreFightMenu;
    public UIRoot prefabGuiCombatHUD;
    public UIRoot prefabGuiPostFightMenu;
    public UIRoot prefabGuiPlayerDeath;
    public UIRoot prefabGuiSkills;
    public UIRoot prefabGuiInventory;
    public UIRoot prefabGuiPickRace;
    public UIRoot prefabGuiFountain;
    public UIRoot prefabGuiMerchant;
    public UIRoot prefabGuiTreasure;
    public UIRoot prefabGuiShop;
    public UIRoot prefabGuiDiamondShop;
    public UIRoot prefabGuiProfilwahl;
    public UIRoot prefabGuiAchievements;
    public UIRoot prefabGuiSettings;
	/// <summary>
	/// Small variants, chosen only when PlayerPrefs "AspectRatio" exists and equals exactly 0.75f
	/// and the variant is assigned; otherwise the normal template is used.
	/// </summary>
	[SerializeField] private UIRoot prefabGuiInventorySmall;
	[SerializeField] private UIRoot prefabGuiSkillsSmall;
	[SerializeField] private UIRoot prefabGuiShopSmall;
	[SerializeField] private UIRoot prefabGuiDiamondShopSmall;
	[SerializeField] private UIRoot prefabGuiAchievementsSmall;
	[SerializeField] private UIRoot prefabGuiDeathSmall;
	[SerializeField] private UIRoot prefabGuiSettingsSmall;

    /// <summary>
    /// Live screen instances, null until first shown. BlankGUI deactivates whichever ones exist.
    /// </summary>
    private UIRoot guiMainMenu;
    private UIRoot guiDungeonMenu;
    private UIRoot guiPreFightMenu;
    private UIRoot guiCombatHUD;
    private UIRoot guiPostFightMenu;
    private UIRoot guiPlayerDeath;
    private UIRoot guiSkills;
    private UIRoot guiInventory;
    private UIRoot guiPickRace;
    private UIRoot guiFountain;
    private UIRoot guiMerchant;
    private UIRoot guiTreasure;
    private UIRoot guiShop;
    private UIRoot guiDiamondShop;
    private UIRoot guiProfilwahl;
    private UIRoot guiAchievements;
    private UIRoot guiSettings;
    
    /// <summary>
    /// String key/value store. Awake writes "SmallGuis" to it, so it has to be assigned before
    /// Awake; the lookup by the "Globals" object happens only later, in ManagerStart.
    /// </summary>
    [SerializeField] private GlobalVariables globals;

    public Dungeon[] dungeons;
    public Encounter lastBoss;

    public string music_MainMenu;

    public AudioSource mainMenuMusic;
    /// <summary>
    /// Regeneration interval: the coroutine waits minutesToRegen * 60 = 120 seconds per point, and
    /// CheckAgainstAPTime grants one point per two elapsed minutes.
    /// </summary>
    private int minutesToRegen = 2;
    /// <summary>
    /// Guards InitializeMusic so the AudioSource is added and configured once per manager.
    /// </summary>
    private bool initMusic;
    /// <summary>
    /// Makes the "NewShopItems" flag be set only on the first DoMerchant of this manager's
    /// lifetime.
    /// </summary>
    public bool merchantActive;
    /// <summary>
    /// Reference time for action-point regeneration and for the countdown strings; SaveDateTime
    /// moves it forward and stores it.
    /// </summary>
    private System.DateTime lastAPdateTime;

    public GameObject[] shadow;

    //Singalton basics
    private bool newGame = true;
    /// <summary>
    /// Backing field for StopThePresses; it is updated only when the value reached the current
    /// monster's round.
    /// </summary>
    private bool stopThePresses;

    public bool mLoadSave;
    

    /// <summary>
    /// GiveAchievement appends a popup for each new achievement; ShowMainMenu clears the list.
    /// </summary>
    public System.Collections.Generic.List<PopupEvent> popupEventList = new List<PopupEvent>();
	public PopupEvent popupEventPrefab;

	public GameSpeed gameSpeed = GameSpeed.normal;

    public SaveManager saver;

	public FadeTexture blackScreen;

	/// <summary>
	/// True when Awake found an instance already set. Together with a fade-in, it lets ShowMainMenu
	/// show the city dialog.
	/// </summary>
	public bool reloadedFlag;

	public SequentialEventManager tutorial;          	 
	public SequentialEventManager cityDialog;
	public SequentialEventManager dungeonDialog;
	public SequentialEventManager marketDialog;
	public SequentialEventManager diamondDialog;

	public SequentialEventManager dungeonForest5Dialog;
	public SequentialEventManager dungeonForest10Dialog;
	public SequentialEventManager firstBossDownDialog;
	public SequentialEventManager dungeonForest20BossDialog;
	public SequentialEventManager dungeonForest30BossDialog;
	public SequentialEventManager dungeonForest30BossDownDialog;

	public SequentialEventManager dungeonCave1Dialog;
	public SequentialEventManager dungeonCave60CombatDialog;

	public SequentialEventManager dungeonCatacombs1Dialog;
	public SequentialEventManager dungeonCatacombs100CombatDialog;
	public SequentialEventManager dungeonCatacombs100BossDownDialog;

	public SequentialEventManager firstEliteEncounterDialog;
	public SequentialEventManager firstDeathDialog;
	public SequentialEventManager lowHpDialog;
	public SequentialEventManager lowMpDialog;
	public SequentialEventManager firstMerchantDialog;
	public SequentialEventManager firstTreasureDialog;
	public SequentialEventManager firstFontainDialog;
	public SequentialEventManager caveActiveDialog;
	public SequentialEventManager catacombsActiveDialog;

	public SequentialEventManager tooStrongDialog;
	public SequentialEventManager NoXP;

	public SequentialEventManager hiddenTut;

	/// <summary>
	/// Target of GoPreviousMenu and of the LastMenu property. The main, dungeon, pre-fight,
	/// post-fight and merchant screens set it, and so do SetShopGUIAsLastUI and SetLastGUI.
	/// </summary>
	public UIRoot previousMenu;

	//needed to return from prefight to dungeonmenu
	public UIRoot preGUI;

	//needed to return from diamondshop
	public UIRoot lastGuiBeforeDiamondShop;

	/// <summary>
	/// Captured by ShowSettingsMenu before it blanks the screens. GoPreviousMenuBeforeSettings
	/// reactivates it, and ShowCredits may replace it with the main menu.
	/// </summary>
	public UIRoot lastGuiBeforeSettings;

	public bool mDebug;


	/// <summary>
	/// When true, ManagerPreStart treats the tutorial as done, and the first ShowMainMenu of the
	/// profile grants the starter package.
	/// </summary>
	public bool tutSkipped;
        
	#region minFix section

	/// <summary>
	/// Set to true whenever a small variant is created, alongside the "SmallGuis" global.
	/// </summary>
	private bool useSmallGuis;
	private GuiList.Dungeon lastdungeon;

	/// <summary>
	/// The getter treats values above 3 as wood. For wood it returns the stored "LastDungeon" value
	/// when that key exists, so a fresh manager whose field is still wood reports the saved choice;
	/// values 1 to 3 come straight from the field. The setter stores and persists values up to 3;
	/// larger values reset the field to wood without writing the key.
	/// </summary>
	public GuiList.Dungeon lastDungeon {
		get {
			if((int)lastdungeon <= 3)
				switch(lastdungeon){
				case GuiList.Dungeon.wood:
					if(PlayerPrefs.HasKey("Profile" + profile + "LastDungeon"))
						return (GuiList.Dungeon)PlayerPrefs.GetInt("Profile" + profile + "LastDungeon");
					else
						return GuiList.Dungeon.wood;
				default: return lastdungeon;
				}
			else
				return GuiList.Dungeon.wood;
		} set {
			if((int)value <= 3) {
				Debug.LogWarning("Setting last dungeon to: " + value.ToString());
				PlayerPrefs.SetInt("Profile" + profile + "LastDungeon", (int)value);
				lastdungeon = value;
			}
			else
				lastdungeon = GuiList.Dungeon.wood;
		}
	}

	public UIRoot getPostFightGUI(){
		return guiPostFightMenu;
	}

	public UIRoot getPreFightGUI() {
		return guiPreFightMenu;
	}
        
	#endregion

	/// <summary>
	/// The setter writes BreakAction on the current monster's round first. If that throws, for
	/// example because there is no encounter or it has no Monster, the exception is swallowed and
	/// the field keeps its old value.
	/// </summary>
	public bool StopThePresses {
		get { return stopThePresses; }
		set {
			try {
				encounter.GetComponent<Monster>().round.BreakAction = value;
				stopThePresses = value;
			} catch { }
		}
	}

	/// <summary>
	/// Returns the manager whose Awake ran last; it is null before any Awake.
	/// </summary>
	public static GameManager Instance() {
		return instance;
	}

	public Player Player {
		get { return player; }
		set { player = value; }
	}

	public bool NewGame {
		get { return newGame; }
		set { newGame = value; }
	}

	public UIRoot LastMenu { get { return previousMenu; } set { previousMenu = value; } }

	public void SetLastBoss(Encounter pBoss) {
		lastBoss = pBoss;
	}

	public System.DateTime LastAPDateTime {
		get { return lastAPdateTime; }
		set { lastAPdateTime = value; }
	}
    
	public GlobalVariables Globals { get { return globals; } set { globals = value; } }

	public bool FocusOnEnd { get; set; }

	public bool SpecialEncounterAlready { get; set; }

	//Game States
	public bool PlayerVictorious { get; set; }

	/// <summary>
	/// StartDungeon clears both this and PlayerVictorious; CheckVictorious sets PlayerVictorious
	/// when the last boss is reached.
	/// </summary>
	public bool PlayerRetreated { get; set; }

	/// <summary>
	/// The "Once" flags are in-memory and are set after the matching first-time dialog is shown.
	/// PlayerDiedOnce is also written to PlayerPrefs by ShowCombatAftermath.
	/// </summary>
	public bool PlayerDiedOnce { get; set; }

	public bool PlayerLowHPOnce { get; set; }

	public bool PlayerLowMPOnce { get; set; }

	public bool PlayerMetMerchantOnce { get; set; }

	public bool PlayerMetTreasureOnce { get; set; }

	public bool PlayerMetFontainOnce { get; set; }

	/// <summary>
	/// Set by ShowDungeonMenu after it first announces the cave for this manager; the catacombs
	/// flag below works the same way.
	/// </summary>
	public bool PlayerCaveActive { get; set; }

	public bool PlayerCatacombsActive { get; set; }

	/// <summary>
	/// True while any of the three first-encounter dialog objects is active; a dialog that is not
	/// assigned is skipped.
	/// </summary>
	public bool FirstRandomActive(){
		if(firstMerchantDialog != null && firstMerchantDialog.gameObject.activeSelf)
			return true;

		if(firstTreasureDialog != null && firstTreasureDialog.gameObject.activeSelf)
			return true;

		if(firstFontainDialog != null && firstFontainDialog.gameObject.activeSelf)
			return true;

		return false;
	}
    

	#region SetUp (Awake, Start, Init)
	/// <summary>
	/// The order here matters: the singleton and the language are settled first, then the screens
	/// are prepared, and only after that does the profile check decide between profile selection
	/// and starting the game.
	/// </summary>
	void Awake() {
		reloadedFlag = false;
		gameObject.AddComponent<GUILoca>();

		#region Basics (Instance, Time Scale, language)
		// A non-null static here means a manager from an earlier load of the scene is still
		// referenced.
		if (instance != null) {
			Debug.Log("Instance is already set, so we must be in a reloaded scene!");
			reloadedFlag = true;
		}

		instance = this;

		switch (gameSpeed) {
		case GameSpeed.slow: Time.timeScale = 0.5f;  break;
		case GameSpeed.fast: Time.timeScale = 2f; break;
		default: Time.timeScale = 1f; break;
		}
        
		// First launch: "German" as system language selects Deutsch and anything else English.
		// ProfileLoaded is also written with the current profile, default 1, so the check at the
		// end of Awake skips profile selection and starts that profile directly.
		if (!PlayerPrefs.HasKey("GameLanguage")) {
			switch (Application.systemLanguage.ToString()) {
			case "German":
				SetLanguage("Deutsch");
				break;
			default:
				SetLanguage("English");
				break;
			}

			PlayerPrefs.SetInt("ProfileLoaded", profile);
		} else
			SetLanguage(PlayerPrefs.GetString("GameLanguage"));
		#endregion

		#region Prepare GUIs

		//Init GUIs
		if (guiPreFightMenu == null) {
			// Awake stores the referenced object rather than an instantiated copy; the pre-fight
			// and post-fight methods later use it as the live screen.
			guiPreFightMenu = prefabGuiPreFightMenu;
		}
		if (guiPostFightMenu == null) {
			guiPostFightMenu = prefabGuiPostFightMenu;
		}





		if (guiSkills == null) {
			// This uses an exact float comparison with the stored ratio. The "SmallGuis" global
			// records which variant was chosen, and because guiSkills is set here, ShowSkillMenu
			// creates a screen only if this left it null.
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiSkillsSmall != null) {
				guiSkills = prefabGuiSkillsSmall;
				useSmallGuis = true;
				globals.SetGlobal("SmallGuis", "yes");
			} else {
				globals.SetGlobal("SmallGuis", "no");
				guiSkills = prefabGuiSkills;
			}
		}
		if (guiMainMenu == null) {
			guiMainMenu = prefabGuiMainMenu;
		}

		// Hidden until ManagerPreStart decides whether the tutorial runs.
		tutorial.gameObject.SetActive(false);
		#endregion

		//Display Profiles if no profile is loaded else ManagerPreStart
		if (PlayerPrefs.HasKey("ProfileLoaded")) {
			// ProfileLoaded is a one-shot hand-over: it is read and then deleted, so an Awake that
			// runs without it being set again shows profile selection.
			profile = PlayerPrefs.GetInt("ProfileLoaded");
			PlayerPrefs.DeleteKey("ProfileLoaded");

			ManagerPreStart();
		}else
			ShowProfileSelection();
	}

	/// <summary>
	/// When the tutorial is done or skipped, the tutorial object is dropped, the done key is
	/// written and a dungeon named "Tutorial" is discarded. With no tutorial left, ManagerStart
	/// runs; otherwise all screens are hidden and the tutorial object is activated instead, and
	/// this method does not call ManagerStart. rTutSkipped stays false when the tutorial field was
	/// empty but the done key was missing.
	/// </summary>
	public void ManagerPreStart() {
		bool rTutSkipped = false;
		Debug.Log("ManagerPreStart()");
		if (PlayerPrefs.HasKey("Profile" + profile + "TutorialDone") || tutSkipped){
			if(tutorial != null) tutorial.gameObject.SetActive(false);
			tutorial = null;
			PlayerPrefs.SetInt("Profile" + profile + "TutorialDone", 1);
			rTutSkipped = true;
			if(dungeon != null)
				if(dungeon.name == "Tutorial") dungeon = null;
		}
		
		if(tutorial == null){
			ManagerStart(rTutSkipped);
		}else{
			BlankGUI();
			tutorial.gameObject.SetActive(true);
		}
		
		Debug.Log("Last Dungeon: " + lastDungeon.ToString());
	}

	/// <summary>
	/// Links the SaveManager on this object back to the manager; ManagerStart calls this only when
	/// that component exists.
	/// </summary>
	public void InitSaver() {
		
		saver = GetComponent<SaveManager>();
		saver.manager = this;
	}

	/// <summary>
	/// Counts a login, loads the globals, then either loads the save, or without a SaveManager
	/// opens the main menu or race selection. It finally grants the action points earned while away
	/// and starts the regeneration loop.
	/// </summary>
	public void ManagerStart(bool fromTut) {
		Debug.Log("ManagerStart()");

		// The login is counted only if the achievements singleton already exists; otherwise this
		// call skips it.
		if (SkilltreeAchievements.Instance != null)
			SkilltreeAchievements.Instance.IncLogins();
		else
			Debug.Log("too early");
        

		if (globals == null)
			globals = GameObject.Find("Globals").GetComponent<GlobalVariables>();
		globals.LoadGlobals();

		//Save Stuff for new and reload scenes
		if (GetComponent<SaveManager>())
			InitSaver();
        
		// This branch opens no screen itself; what follows depends on the loaded game.
		if (saver) {
			saver.LoadGame();
			PlayerPrefs.SetInt("Profile" + profile + "NewShopItems", 1);
		} else {
			// Without a saver the action-point clock starts now, so the catch-up below grants
			// nothing.
			lastAPdateTime = System.DateTime.Now;
			if (player != null) {
				ShowMainMenu(true);
				PlayerPrefs.SetInt("Profile" + profile + "LastDungeonLevel", 1);
				PlayerPrefs.SetInt("Profile" + profile + "NewShopItems", 1);
			} else {
				Debug.Log("saver is not given and player doesnt exist");
				ShowRaceMenu();
			}
		}

		// Catch-up for the time away, then one action point every minutesToRegen minutes.
		if (player != null)
			CheckAgainstAPTime();
		// The loop runs on this component and ends when its GameObject is deactivated or
		// destroyed.
		StartCoroutine(RegenerateActionPoints());
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the 120-second wait takes 240 real seconds at the slow
	/// speed (0.5) and 60 at the fast speed (2).
	/// </summary>
	private System.Collections.IEnumerator RegenerateActionPoints() {
		while (true) {
			yield return new WaitForSeconds(minutesToRegen * 60);
			AddActionPoint();
		}
	}
	#endregion
	#region Reset the damn profile

	/// <summary>
	/// Deletes the per-profile keys of the current profile and clears its achievements through the
	/// AchievementManager on this object. In-memory state such as player, the "Once" flags and
	/// PlayerPrefs keys without the profile prefix is left as it is.
	/// </summary>
	public void ResetProfile() {

		PlayerPrefs.DeleteKey("Profile" + profile + "SaveDate");
		PlayerPrefs.DeleteKey("Profile" + profile + "CharacterRace");
		PlayerPrefs.DeleteKey("Profile" + profile + "CharacterLevel");
		PlayerPrefs.DeleteKey("Profile" + profile + "TutorialDone");
		PlayerPrefs.DeleteKey("Profile" + profile + "FirstTimeIngame");

		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerMana");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerHealth");
		PlayerPrefs.DeleteKey("Profile" + profile + "FirstBossDownDialog");

		PlayerPrefs.DeleteKey("Profile" + profile + "DialogDungeon");
			
		PlayerPrefs.DeleteKey("Profile" + profile + "WoodsPrefight5Dialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "WoodsPrefight10Dialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "WoodsPrefight20Dialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "WoodsPrefight30Dialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "CavePrefight1Dialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "CatacombsPrefight1Dialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "EliteEncounter");
		PlayerPrefs.DeleteKey("Profile" + profile + "EliteEncounter2");
		PlayerPrefs.DeleteKey("Profile" + profile + "Woods30BossDownDialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "Catacombs100BossDownDialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "Cave50BossDownDialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "Cave60CombatDialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "Catacombs100CombatDialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerLowHpOnce");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerDiedOnce");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerMetMerchantOnce");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerMetFontainOnce");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerMetTreasureOnce");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerCaveActive");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerCatacombsActive");

		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerGoblinInsurance");
		PlayerPrefs.DeleteKey("Profile" + profile + "DialogMarket");
		PlayerPrefs.DeleteKey("Profile" + profile + "DialogDiamond");
		PlayerPrefs.DeleteKey("Profile" + profile + "NextBonus");
		PlayerPrefs.DeleteKey("Profile" + profile + "DialogCity");

		PlayerPrefs.DeleteKey("Profile" + profile + "ActiveDungeon");
		PlayerPrefs.DeleteKey("Profile" + profile + "ActiveDungeonLevel");
		PlayerPrefs.DeleteKey("Profile" + profile + "ActiveDungeonSpawnIndex");
		PlayerPrefs.DeleteKey("Profile" + profile + "TooStrongDialog");
		PlayerPrefs.DeleteKey("Profile" + profile + "NoXP");

		PlayerPrefs.DeleteKey("Profile" + profile + "TopWoodLevel");
		PlayerPrefs.DeleteKey("Profile" + profile + "TopCaveLevel");
		PlayerPrefs.DeleteKey("Profile" + profile + "TopCatacombsLevel");
		PlayerPrefs.DeleteKey("Profile" + profile + "WoodBossFinished");
		PlayerPrefs.DeleteKey("Profile" + profile + "CaveBossFinished");
		PlayerPrefs.DeleteKey("Profile" + profile + "CatacombsBossFinished");

		PlayerPrefs.DeleteKey("Profile" + profile + "LastDungeon");
		PlayerPrefs.DeleteKey("Profile" + profile + "EnsuranceUse");
		PlayerPrefs.DeleteKey("Profile" + profile + "Wins");
		PlayerPrefs.DeleteKey("Profile" + profile + "BossKills");
		PlayerPrefs.DeleteKey("Profile" + profile + "PlayerActionPoints");
		PlayerPrefs.DeleteKey("Profile" + profile + "LastAPDateTime");

		GetComponent<AchievementManager>().ClearAchievements();

		// Popup keys are numbered from 0 and the loop stops at the first missing index. With keys
		// 0, 1 and 2 it deletes three and stops at i = 3; a gap would leave the later keys in
		// place.
		int i = 0;
		while (PlayerPrefs.HasKey("Profile" + profile + "PopupEventList" + i)) {
			PlayerPrefs.DeleteKey("Profile" + profile + "PopupEventList" + i);
			i++;
		}
		Debug.Log("Profile " + profile + " Resetted");
	}
	#endregion
	#region GUI
	/// <summary>
	/// Latch pair for the debug toggle in Update.
	/// </summary>
	public bool showDebugGui, showDebugGuiStop;
	/// <summary>
	/// Holding E, D, B and G toggles showDebugGui once per chord. While the chord is not held, the
	/// stop flag copies the state; on the first held frame the two are equal, so it flips, and on
	/// the following held frames they differ, so nothing changes until release.
	/// </summary>
	void Update() {
		if(Input.GetKey(KeyCode.E) && Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.G)){
			if(showDebugGui == showDebugGuiStop)
				showDebugGui = !showDebugGui;
		}else
			showDebugGuiStop = showDebugGui;

		// Escape acts only when a recognised screen other than settings is active: in combat it
		// shows the escape label, elsewhere it opens settings. ActiveGui logs an error whenever it
		// finds no screen.
		if(Input.GetKeyDown(KeyCode.Escape) && ActiveGui() != null && ActiveGui() != guiSettings) {
			if(ActiveGui() == guiCombatHUD) {
				GUIFightOrganizer.instance.ShowEscapeLabel();
			}else
				ShowSettingsMenu();
		}
	}

	/// <summary>
	/// The string is persisted exactly as given, so the next Awake replays it through this same
	/// switch.
	/// </summary>
	public void SetLanguage(string pLanguage) {

		Debug.Log("Setting language to " + pLanguage);
		switch (pLanguage) {
			case "English":
			language = Language.English;
			break;
			case "Dothraki":
			language = Language.Dothraki;
			break;
			case "SwedishChef":
			language = Language.SwedishChef;
			break;
			case "Germanish":
			language = Language.Germanish;
			break;
			default:
			language = Language.Deutsch;
			break;
		}
		PlayerPrefs.SetString("GameLanguage", pLanguage);
	}

	/// <summary>
	/// Deactivates every screen that has been created; null fields are skipped. The tutorial and
	/// dialog objects are not touched.
	/// </summary>
	private void BlankGUI(){
		if (guiMainMenu != null) guiMainMenu.gameObject.SetActive(false);
		if (guiDungeonMenu != null) guiDungeonMenu.gameObject.SetActive(false);
		if (guiPreFightMenu != null) guiPreFightMenu.gameObject.SetActive(false);
		if (guiCombatHUD != null) guiCombatHUD.gameObject.SetActive(false);
		if (guiPostFightMenu != null) guiPostFightMenu.gameObject.SetActive(false);
		if (guiSkills != null) guiSkills.gameObject.SetActive(false);
		if (guiPlayerDeath != null) guiPlayerDeath.gameObject.SetActive(false);
		if (guiInventory != null) guiInventory.gameObject.SetActive(false);
		if (guiPickRace != null) guiPickRace.gameObject.SetActive(false);
		if (guiFountain != null) guiFountain.gameObject.SetActive(false);
		if (guiMerchant != null) guiMerchant.gameObject.SetActive(false);
		if (guiTreasure != null) guiTreasure.gameObject.SetActive(false);
		if (guiShop != null) guiShop.gameObject.SetActive(false);
		if (guiDiamondShop != null) guiDiamondShop.gameObject.SetActive(false);
		if (guiMerchant != null) guiMerchant.gameObject.SetActive(false);
		if (guiFountain != null) guiFountain.gameObject.SetActive(false);
		if (guiTreasure != null) guiTreasure.gameObject.SetActive(false);
		if (guiProfilwahl != null) guiProfilwahl.gameObject.SetActive(false);
		if (guiAchievements != null) guiAchievements.gameObject.SetActive(false);
		if (guiSettings != null) guiSettings.gameObject.SetActive(false);
	}
	#endregion
        
	#region Some Methods
	/// <summary>
	/// The race screen is instantiated once and reused on later calls.
	/// </summary>
	public void ShowRaceMenu() {
		BlankGUI();
		if (guiPickRace == null) {

			guiPickRace = Instantiate(prefabGuiPickRace) as UIRoot;
		}
		guiPickRace.gameObject.SetActive(true);
	}

	/// <summary>
	/// Clears queued popups, stops and drops the current dungeon, starts the menu music, and on the
	/// profile's first entry to the game sets up and saves the starting player before showing the
	/// menu.
	/// </summary>
	public void ShowMainMenu(bool fadeIn) {

		popupEventList.Clear();
		Debug.Log("ShowMainMenu() called");

		ResetDungeon();
		MainMusicPlay();

		if (!PlayerPrefs.HasKey("Profile" + profile + "FirstTimeIngame")) {         //here, so if tut is skipped it doesnt get saved without lvl etc
			PlayerPrefs.SetInt("Profile" + profile + "FirstTimeIngame", 1);
			// Skipped tutorial: level 3, 180 experience, 200 gold, 1 diamond and 20 adventure
			// points, two caps and a weapon placed in the inventory, with the weapon equipped,
			// plus one skill given skill experience 3. Without the skip, only the 200 gold is set.
			if (tutSkipped){
				player.level = 3;
				player.experiencePoints = 180;
				player.Gold = 200;
				player.Diamond = 1;
				player.adventurePoints = 20;

				GameObject head = Instantiate(Resources.Load("StrongCap")) as GameObject;
				head.transform.parent = player.mInventory;

				GameObject head2 = Instantiate(Resources.Load("SmartCap")) as GameObject;
				head2.transform.parent = player.mInventory;

				GameObject weapon = Instantiate(Resources.Load("StarterWeapon")) as GameObject;
				weapon.transform.parent = player.mInventory;
				player.equipment.WeaponSlot = weapon.GetComponent<Weapon>();

				GameObject skill = Instantiate(Resources.Load("PlayerSkills/Elementargeschoss")) as GameObject;
				skill.transform.parent = player.mSkills;
				skill.GetComponent<SkillMin>().mSkillXp = 3;
			}else{
				player.Gold = 200;
			}

			// Runs in both branches, after the level, items and gold have been set.
			player.InitPlayer();
			player.InitializeHitPoints();
			player.InitializeManaPoints();
			
			// Saves the starting state once, right after creating it; saving here depends on a
			// SaveManager being present.
			if (saver != null) {
				saver.SavePlayer();
				saver.SavePlayerItems();
				saver.SaveEquipment();
				saver.SavePlayerSkills();
			}
		}
		
		BlankGUI();
		if (guiMainMenu != null) {
			guiMainMenu.gameObject.SetActive(true);
		}
		// Leaving a fight destroys both the encounter and its scenario; scenario is expected to be
		// set whenever encounter is.
		if (encounter != null) {
			Destroy(encounter.gameObject);
			Destroy(scenario.gameObject);
		}
		previousMenu = guiMainMenu;

		if (saver != null) saver.SavePlayer();

		if(fadeIn) {
			Debug.Log("We shoul fade in now!");
			blackScreen.FadeOut();
		}

		guiMainMenu.gameObject.SetActive(true);


		// The city dialog is shown once per profile, and only when the scene was reloaded or the
		// menu is entered with a fade.
		if (!PlayerPrefs.HasKey("Profile" + profile + "DialogCity") && cityDialog != null) {
			if(reloadedFlag || fadeIn) {
				cityDialog.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Profile" + profile + "DialogCity", 1);
			}
		}

		// ShowCombatAftermath sets this global to "show" on the first death, so the dialog appears
		// on the next main menu visit and is then marked "done".
		if(Globals.GetGlobal("FirstDeathDialog") == "show") {
			firstDeathDialog.gameObject.SetActive(true);
			Globals.SetGlobal("FirstDeathDialog", "done");
		}
	}

	/// <summary>
	/// Stops the dungeon music and forgets the dungeon; a null dungeon is ignored.
	/// </summary>
	public void ResetDungeon() {
		if (dungeon != null) {
			dungeon.StopMusic();
			dungeon = null;
		}
	}

	/// <summary>
	/// Creates the menu music on first use and starts it only if it is not already playing, so
	/// repeated calls do not restart the track.
	/// </summary>
	public void MainMusicPlay() {
		if (dungeon != null)
			dungeon.StopMusic();

		if (!initMusic) InitializeMusic();

		if (!mainMenuMusic.isPlaying) mainMenuMusic.Play();
	}

	/// <summary>
	/// The dungeon dialog can appear only when the screen is created for the first time in this
	/// manager's life, and only once per profile.
	/// </summary>
	public void ShowDungeonMenu() {
		BlankGUI();
		if (guiDungeonMenu == null) {

			guiDungeonMenu = Instantiate(prefabGuiDungeonMenu) as UIRoot;


			if (!PlayerPrefs.HasKey("Profile" + profile + "DialogDungeon") && dungeonDialog != null) {
				dungeonDialog.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Profile" + profile + "DialogDungeon", 1);
			}
		}
		// Coming from a fight, the encounter, the scenario and the running dungeon instance are
		// destroyed.
		if (encounter != null) {
			Destroy(encounter.gameObject);
			Destroy(scenario.gameObject);
			Destroy(dungeon.gameObject);
		}
		guiDungeonMenu.gameObject.SetActive(true);
		previousMenu = guiDungeonMenu;

		// For each dungeon whose level requirement the player meets, "Hoehle" and "Verlies" are
		// announced once per manager through the in-memory flags.
		foreach (Dungeon d in dungeons)
		{
			if(player.level >= d.levelRequirement)
			{
				if(d.dungeonName == "Hoehle" && !PlayerCaveActive)
				{
					caveActiveDialog.gameObject.SetActive(true);
					PlayerCaveActive = true;
				}else if(d.dungeonName == "Verlies" && !PlayerCatacombsActive)
				{
					catacombsActiveDialog.gameObject.SetActive(true);
					PlayerCatacombsActive = true;
				}
			}
		}
	}

	/// <summary>
	/// Most work happens only when the screen is not already active. Each dialog check below shows
	/// the first dialog whose key is unset and returns early, which skips the save, StayDead
	/// removal and ForceIdle at the end. Example: on the first visit to "Wald" level 5 the dialog
	/// shows and the method returns; on the next visit the key exists and control falls through to
	/// the elite check.
	/// </summary>
	public void ShowPreFightMenu() {
		Debug.Log("ShowPrefightMenu() called");
		if (guiPreFightMenu == null) {
			guiPreFightMenu = Instantiate(prefabGuiPreFightMenu) as UIRoot; 
		}

		if (!guiPreFightMenu.gameObject.activeSelf) {

			BlankMusic();
			BlankGUI();

			guiPreFightMenu.gameObject.SetActive(true);
			previousMenu = guiPreFightMenu;

			Debug.Log("checking dungeon dialogs");
			//Dungeon Dialogs
			if(dungeon.dungeonName == "Wald" && dungeon.GetDungeonLevel() == 5){
				if(!PlayerPrefs.HasKey("Profile" + profile + "WoodsPrefight5Dialog")){
					Debug.Log("showing dialog: woods5");
					dungeonForest5Dialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "WoodsPrefight5Dialog", 1);
					return;
				}
			}else if(dungeon.dungeonName == "Wald" && dungeon.GetDungeonLevel() == 10){
				if(!PlayerPrefs.HasKey("Profile" + profile + "WoodsPrefight10Dialog")){
					dungeonForest10Dialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "WoodsPrefight10Dialog", 1);
					return;
				}
			}else if(dungeon.dungeonName == "Wald" && dungeon.GetDungeonLevel() == 20){
				if(!PlayerPrefs.HasKey("Profile" + profile + "WoodsPrefight20Dialog")){
					dungeonForest20BossDialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "WoodsPrefight20Dialog", 1);
					return;
				}
			}else if(dungeon.dungeonName == "Wald" && dungeon.GetDungeonLevel() == 30){
				if(!PlayerPrefs.HasKey("Profile" + profile + "WoodsPrefight30Dialog")){
					dungeonForest30BossDialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "WoodsPrefight30Dialog", 1);
					return;
				}
			}else if(dungeon.dungeonName == "Hoehle" && dungeon.GetDungeonLevel() == 1){
				if(!PlayerPrefs.HasKey("Profile" + profile + "CavePrefight1Dialog")){
					dungeonCave1Dialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "CavePrefight1Dialog", 1);
					return;
				}
			}else if(dungeon.dungeonName == "Verlies" && dungeon.GetDungeonLevel() == 1){
				if(!PlayerPrefs.HasKey("Profile" + profile + "CatacombsPrefight1Dialog")){
					dungeonCatacombs1Dialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "CatacombsPrefight1Dialog", 1);
					return;
				}
			}


			//Elite encounter
			if (tutorial == null && encounter.GetComponent<Monster>().elite && !PlayerPrefs.HasKey("Profile" + profile + "EliteEncounter") && firstEliteEncounterDialog != null) {
				firstEliteEncounterDialog.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Profile" + profile + "EliteEncounter", 1);
				return;
			}
			
			// A gap of more than 10 levels, for example player 25 against monster 14 (gap 11),
			// shows TooStrong on the first such fight and NoXP on the next; after that neither
			// appears.
			if(player.level - encounter.fighterTwo.level > 10){
				if(!PlayerPrefs.HasKey("Profile" + profile + "TooStrongDialog")){
					tooStrongDialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "TooStrongDialog", 1);
					return;
				}else if(!PlayerPrefs.HasKey("Profile" + profile + "NoXP")){
					NoXP.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "NoXP", 1);
					return;
				}
			}


			//Last Combats in dungeons dialog
			if(dungeon.dungeonName == "Hoehle" && dungeon.GetDungeonLevel() == 50){
				if(!PlayerPrefs.HasKey("Profile" + profile + "Cave60CombatDialog")){
					dungeonCave60CombatDialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "Cave60CombatDialog", 1);
					return;
				}
			}else if(dungeon.dungeonName == "Verlies" && dungeon.GetDungeonLevel() == 100){
				if(!PlayerPrefs.HasKey("Profile" + profile + "Catacombs100CombatDialog")){
					dungeonCatacombs100CombatDialog.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Profile" + profile + "Catacombs100CombatDialog", 1);
					return;
				}
			}
		}


		// This point is reached when no dialog returned early, or when the screen was already
		// active.
		if (saver != null) saver.SavePlayer();
		Destroy(player.GetComponent<StayDead>());
		player.ForceIdle();       
	}

	/// <summary>
	/// Non-boss fights resume dungeon music at 0. A boss at full HP plays the final theme if its
	/// name matches lastBoss, otherwise the sub-boss theme. A boss below full HP, for example when
	/// a fight is resumed, leaves the music unchanged.
	/// </summary>
	public void ShowCombatHUD() {
		BlankGUI();
		if (guiCombatHUD == null) {
			guiCombatHUD = Instantiate(prefabGuiCombatHUD) as UIRoot;
		}
		guiCombatHUD.gameObject.SetActive(true);
        // start music 
        
        if (encounter.GetComponent<Boss>())
        {
        	if(encounter.name == lastBoss.name && encounter.GetComponent<Monster>().HPNow == encounter.GetComponent<Monster>().GetMaxHP()) {
				Debug.Log(encounter.name + " == " + lastBoss.name);
        		dungeon.PlayFinalBossTheme();
			}else if(encounter.GetComponent<Monster>().HPNow == encounter.GetComponent<Monster>().GetMaxHP()) {
				dungeon.PlaySubBossTheme();
			}
            
        }
        else
        {
            dungeon.ResumeMusic(0);
        }
	}

	/// <summary>
	/// Persists HP and mana first. It then shows the post-fight screen when the player is alive, or
	/// the death handling otherwise, restores the dungeon theme after boss fights and saves outside
	/// the tutorial.
	/// </summary>
	public void ShowCombatAftermath() {
		Debug.Log("Showing Combat Aftermath and player hp = " + player.HPNow);
		PlayerPrefs.SetInt("Profile" + profile + "PlayerHealth", player.HPNow);
		PlayerPrefs.SetInt("Profile" + profile + "PlayerMana", player.ManaNow);

		BlankGUI();
		if (guiPostFightMenu == null) {
			guiPostFightMenu = Instantiate(prefabGuiPostFightMenu) as UIRoot;
		}
		previousMenu = guiPostFightMenu;

		if (player.HPNow > 0) {

			guiPostFightMenu.gameObject.SetActive(true);


			//Winning achievements
			if(guiPostFightMenu.GetComponentInChildren<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle)
			{
				GetComponent<SkilltreeAchievements>().Wins++;
				
				
				Debug.Log("Encounter name: " + encounter.name, this);
				
				if(tutorial == null) GetComponent<SkilltreeAchievements>().IncrWins();
				
				if(encounter.name == "Moskito" || encounter.name == "Rasender Moskito")
					if(tutorial == null) GetComponent<SkilltreeAchievements>().IncrMoskito();
				if(encounter.name == "Frostwolf" && tutorial == null) GetComponent<SkilltreeAchievements>().IncFrostWolf();
				if(encounter.name == "Brutaler Pilz" && tutorial == null) GetComponent<SkilltreeAchievements>().IncMushrooms();
				if(encounter.name == "Orkischer Kriegswolf" && tutorial == null) GetComponent<SkilltreeAchievements>().IncKriegswolf();
				if(encounter.name == "Goblin Spaeher" && tutorial == null) GetComponent<SkilltreeAchievements>().IncGoblin();
				if(encounter.name == "Ork Spaeher" && tutorial == null) GetComponent<SkilltreeAchievements>().IncOrkSpaeher();
				if(encounter.name == "Brownie") GetComponent<SkilltreeAchievements>().BrownieKills++;
				if(encounter.name == "Skelett Krieger") GetComponent<SkilltreeAchievements>().SkeletonKills++;

				// A boss kill updates the boss counters and the player, and shows the first-boss
				// dialog once per profile.
				if (encounter.GetComponent<Boss>())
				{
					GetComponent<SkilltreeAchievements>().BossKills++;

					if(tutorial == null) GetComponent<SkilltreeAchievements>().IncrBosses();

					player.BossDefeated();

					//Boss dialogs
					if (!PlayerPrefs.HasKey("Profile" + profile + "FirstBossDownDialog"))
					{
						firstBossDownDialog.gameObject.SetActive(true);
						PlayerPrefs.SetInt("Profile" + profile + "FirstBossDownDialog", 1);
					}
				}
				
				player.CompletedDungeonLevel(dungeon.GetDungeonLevel());
			}

			// Defeating the dungeon's last boss marks that dungeon finished in the achievements
			// and in PlayerPrefs and shows its closing dialog once; for "Hoehle" this is
			// dungeonCave60CombatDialog under the key "Cave50BossDownDialog".
			if (encounter.gameObject.name == lastBoss.name && guiPostFightMenu.GetComponentInChildren<UIPostfightState>().state == UIPostfightState.PostFightState.AfterBattle) {
				Debug.Log("Dungeonname: " + dungeon.dungeonName);
				if (dungeon.dungeonName == "Wald")
				{
					GetComponent<SkilltreeAchievements>().Dungeon1Win = true;
					PlayerPrefs.SetInt("Profile" + profile + "WoodBossFinished", 1);
					if(!PlayerPrefs.HasKey("Profile" + profile + "Woods30BossDownDialog") && dungeonForest30BossDownDialog != null)
					{
						dungeonForest30BossDownDialog.gameObject.SetActive(true);
						PlayerPrefs.SetInt("Profile" + profile + "Woods30BossDownDialog", 1);
					}
				}
				if (dungeon.dungeonName == "Hoehle")
				{
					GetComponent<SkilltreeAchievements>().Dungeon2Win = true;
					PlayerPrefs.SetInt("Profile" + profile + "CaveBossFinished", 1);
					if(!PlayerPrefs.HasKey("Profile" + profile + "Cave50BossDownDialog") && dungeonCave60CombatDialog != null)
					{
						dungeonCave60CombatDialog.gameObject.SetActive(true);
						PlayerPrefs.SetInt("Profile" + profile + "Cave50BossDownDialog", 1);
					}
				}
				if (dungeon.dungeonName== "Verlies")
				{
					GetComponent<SkilltreeAchievements>().Dungeon3Win = true;
					PlayerPrefs.SetInt("Profile" + profile + "CatacombsBossFinished", 1);
					if(!PlayerPrefs.HasKey("Profile" + profile + "Catacombs100BossDownDialog"))
					{
						dungeonCatacombs100BossDownDialog.gameObject.SetActive(true);
						PlayerPrefs.SetInt("Profile" + profile + "Catacombs100BossDownDialog", 1);
					}
				
				}
			}

			// The warnings are skipped on a level-up. HP must be below 35% of max, truncated (max
			// 200 gives 70, so 69 triggers), and mana below 20% (50 gives 10); each warning shows
			// once per manager and only outside the tutorial.
			if(!player.Leveled)
			{
				if(player.HPNow < (int)(player.GetMaxHP() * 0.35f) && !PlayerLowHPOnce)
				{
					if(tutorial == null){ lowHpDialog.gameObject.SetActive(true); PlayerLowHPOnce = true; }
				}
				if(player.ManaNow < (int)(player.totalManaPoints() * 0.20f) && !PlayerLowMPOnce)
				{
					if(tutorial == null){ lowMpDialog.gameObject.SetActive(true); PlayerLowMPOnce = true; }
				}
			}

		} else {
			// In the tutorial, TutorialUpdates may take over the death; otherwise the death screen
			// is created in its screen-size variant and shown.
			if (tutorial != null && FindObjectOfType<TutorialUpdates>().CheckTutDeath()) {
			
			} else {
				if (guiPlayerDeath == null) {
					if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiDeathSmall != null) {
						Debug.Log("Aspect Ratio is 4:3, so small deathgui is being used");
						guiPlayerDeath = Instantiate(prefabGuiDeathSmall) as UIRoot;
					} else {
						Debug.Log("AspectRatio is " + PlayerPrefs.GetFloat("AspectRatio").ToString() + ", and therefore not 4:3. Normal skillgui is being used");
						guiPlayerDeath = Instantiate(prefabGuiPlayerDeath) as UIRoot;
					}
				}
				guiPlayerDeath.gameObject.SetActive(true);
				//first death dialog
				if(!PlayerDiedOnce || !PlayerPrefs.HasKey("Profile" + profile + "PlayerDiedOnce")) {
					if(tutorial == null) { Globals.SetGlobal("FirstDeathDialog", "show"); PlayerDiedOnce = true; PlayerPrefs.SetInt("Profile" + profile + "PlayerDiedOnce", 1); }
				}
			}
		}
		
		// After a boss fight the dungeon theme returns, whatever the outcome.
		if (encounter.GetComponent<Boss>())
		{
			dungeon.PlayDungeonTheme();
		}

		if(tutorial == null) saver.SavePlayer();
	}

	/// <summary>
	/// When the current encounter's object name equals lastBoss's name, this marks the victory,
	/// shows the death screen as the end screen and returns true; EndEncounter then stops.
	/// Otherwise it returns false and changes nothing.
	/// </summary>
	public bool CheckVictorious() {
		if (encounter.gameObject.name == lastBoss.name) {
			PlayerVictorious = true;
			
			if (guiPlayerDeath == null) {
				if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiDeathSmall != null) {
					Debug.Log("Aspect Ratio is 4:3, so small deathgui is being used");
					guiPlayerDeath = Instantiate(prefabGuiDeathSmall) as UIRoot;
				} else {
					Debug.Log("AspectRatio is " + PlayerPrefs.GetFloat("AspectRatio").ToString() + ", and therefore not 4:3. Normal skillgui is being used");
					guiPlayerDeath = Instantiate(prefabGuiPlayerDeath) as UIRoot;
				}
			}
			guiPlayerDeath.gameObject.SetActive(true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Awake normally sets guiSkills already, so the instantiation below runs only when that left
	/// it null.
	/// </summary>
	public void ShowSkillMenu() {
		Debug.Log("ShowSkillMenu() called with AspectRatio " + PlayerPrefs.GetFloat("AspectRatio").ToString());
		BlankGUI();
		if (guiSkills == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiSkillsSmall != null) {
				Debug.Log("Aspect Ratio is 4:3, so small skillgui is being used");
				guiSkills = Instantiate(prefabGuiSkillsSmall) as UIRoot;
			} else {
				Debug.Log("AspectRatio is " + PlayerPrefs.GetFloat("AspectRatio").ToString() + ", and therefore not 4:3. Normal skillgui is being used");
				guiSkills = Instantiate(prefabGuiSkills) as UIRoot;
			}
		}
		guiSkills.gameObject.SetActive(true);
	}

	/// <summary>
	/// The variant is chosen and "SmallGuis" is written only when the screen is first created;
	/// later calls reuse it.
	/// </summary>
	public void ShowInventoryGUI() {
		BlankGUI();
		if (guiInventory == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiInventorySmall != null) {
				useSmallGuis = true;
				globals.SetGlobal("SmallGuis", "yes");
				guiInventory = Instantiate(prefabGuiInventorySmall) as UIRoot;
			} else {
				globals.SetGlobal("SmallGuis", "no");
				guiInventory = Instantiate(prefabGuiInventory) as UIRoot;
			}
		}
		guiInventory.gameObject.SetActive(true);
	}
	/// <summary>
	/// Same as ShowInventoryGUI, then starts CenterOnEnd on the InvOrganizer of the object named
	/// "InventarShouter"; that object must exist once the screen is active. The coroutine runs on
	/// the organizer, not on this manager.
	/// </summary>
	public void ShowInventoryGUIonEnd() {
		BlankGUI();
		if (guiInventory == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiInventorySmall != null) {
				useSmallGuis = true;
				globals.SetGlobal("SmallGuis", "yes");
				guiInventory = Instantiate(prefabGuiInventorySmall) as UIRoot;
			} else {
				globals.SetGlobal("SmallGuis", "no");
				guiInventory = Instantiate(prefabGuiInventory) as UIRoot;
			}
		}
		guiInventory.gameObject.SetActive(true);

		InvOrganizer organizer = GameObject.Find("InventarShouter").GetComponent<InvOrganizer>();

		organizer.StartCoroutine(organizer.CenterOnEnd());
	}
	/// <summary>
	/// The market dialog can appear only when the shop screen is created, and only once per
	/// profile.
	/// </summary>
	public void ShowShopGUI() {
		BlankGUI();
		if (guiShop == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiShopSmall != null) {
				useSmallGuis = true;
				globals.SetGlobal("SmallGuis", "yes");
				guiShop = Instantiate(prefabGuiShopSmall) as UIRoot;
			} else {
				globals.SetGlobal("SmallGuis", "no");
				guiShop = Instantiate(prefabGuiShop) as UIRoot;
			}

			if (!PlayerPrefs.HasKey("Profile" + profile + "DialogMarket") && marketDialog != null) {
				marketDialog.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Profile" + profile + "DialogMarket", 1);
			}
		}
		guiShop.gameObject.SetActive(true);
	}

	/// <summary>
	/// ActiveGui has to run before BlankGUI, since afterwards no screen is active and it would
	/// return null.
	/// </summary>
	public void ShowDiamondShopGUI() {
		// The screen it was opened from is where GoBackBeforeDiamondShop returns to.
		lastGuiBeforeDiamondShop = ActiveGui();
		BlankGUI();
		if (guiDiamondShop == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiDiamondShopSmall != null) {
				useSmallGuis = true;
				globals.SetGlobal("SmallGuis", "yes");
				guiDiamondShop = Instantiate(prefabGuiDiamondShopSmall) as UIRoot;
			} else {
				globals.SetGlobal("SmallGuis", "no");
				guiDiamondShop = Instantiate(prefabGuiDiamondShop) as UIRoot;
			}

			if (!PlayerPrefs.HasKey("Profile" + profile + "DialogDiamond") && diamondDialog != null) {
				diamondDialog.gameObject.SetActive(true);
				PlayerPrefs.SetInt("Profile" + profile + "DialogDiamond", 1);
			}
		}
		guiDiamondShop.gameObject.SetActive(true);
	}

	/// <summary>
	/// Shows the death screen in the same screen-size variant used elsewhere, creating it on first
	/// use.
	/// </summary>
	public void ShowGameOverScreen() {
		BlankGUI();
		if (guiPlayerDeath == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiDeathSmall != null) {
				Debug.Log("Aspect Ratio is 4:3, so small deathgui is being used");
				guiPlayerDeath = Instantiate(prefabGuiDeathSmall) as UIRoot;
			} else {
				Debug.Log("AspectRatio is " + PlayerPrefs.GetFloat("AspectRatio").ToString() + ", and therefore not 4:3. Normal skillgui is being used");
				guiPlayerDeath = Instantiate(prefabGuiPlayerDeath) as UIRoot;
			}
		}
		guiPlayerDeath.gameObject.SetActive(true);
	}

	/// <summary>
	/// Resets the profile selection screen each time it is shown, not only when it is first
	/// created.
	/// </summary>
	public void ShowProfileSelection() {
		BlankGUI();
		if(guiProfilwahl == null){
				guiProfilwahl = Instantiate(prefabGuiProfilwahl) as UIRoot;
		}
		guiProfilwahl.gameObject.SetActive(true);
		guiProfilwahl.GetComponent<ProfileSelectionReset>().Reset();
	}

	/// <summary>
	/// Variant choice and "SmallGuis" happen on creation only, as for the other lazily created
	/// screens.
	/// </summary>
	public void ShowAchievementsMenu() {
		BlankGUI();
		if (guiAchievements == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiAchievementsSmall != null) {
				useSmallGuis = true;
				globals.SetGlobal("SmallGuis", "yes");
				guiAchievements = Instantiate(prefabGuiAchievementsSmall) as UIRoot;
			} else {
				globals.SetGlobal("SmallGuis", "no");
				guiAchievements = Instantiate(prefabGuiAchievements) as UIRoot;
			}
		}
		guiAchievements.gameObject.SetActive(true);
	}

	/// <summary>
	/// Stops dungeon music, remembers the screen to return to, shows settings and plays menu music.
	/// GoPreviousMenuBeforeSettings undoes the music change when it returns into a fight.
	/// </summary>
	public void ShowSettingsMenu() {
		if (dungeon != null) {
			dungeon.StopMusic();
		}
		lastGuiBeforeSettings = ActiveGui();
		BlankGUI();
		if (guiSettings == null) {
			if (PlayerPrefs.HasKey("AspectRatio") && PlayerPrefs.GetFloat("AspectRatio") == 0.75f && prefabGuiSettingsSmall != null) {
				Debug.Log("Aspect Ratio is 4:3, so small settingsgui is being used");
				guiSettings = Instantiate(prefabGuiSettingsSmall) as UIRoot;
			} else {
				Debug.Log("AspectRatio is " + PlayerPrefs.GetFloat("AspectRatio").ToString() + ", and therefore not 4:3. Normal settingsgui is being used");
				guiSettings = Instantiate(prefabGuiSettings) as UIRoot;
			}
		}
		guiSettings.gameObject.SetActive(true);
		MainMusicPlay();
	}
    /// <summary>
    /// Goes through settings; at the end of the game the return target becomes the main menu, so
    /// closing the credits leaves the finished dungeon.
    /// </summary>
    public void ShowCredits(bool endOfGame = false)
    {
        ShowSettingsMenu();
        if(endOfGame && guiMainMenu != null)
            lastGuiBeforeSettings = guiMainMenu;
        
        guiSettings.GetComponentInChildren<Credits>().ShowCredits(endOfGame);
    }

	/// <summary>
	/// Sets the post-fight state to AfterSpecial so the next aftermath skips win counting;
	/// guiPostFightMenu must exist. The first-fountain dialog shows once per manager.
	/// </summary>
	public void DoFountain() {
		BlankGUI();
		if (guiFountain == null) {
			guiFountain = Instantiate(prefabGuiFountain) as UIRoot;
		}
		guiFountain.gameObject.SetActive(true);

		GetComponent<SkilltreeAchievements>().FoundFountains++;

		guiPostFightMenu.GetComponent<UIPostfightState>().state = UIPostfightState.PostFightState.AfterSpecial;

		if(!PlayerMetFontainOnce) {
			firstFontainDialog.gameObject.SetActive(true);
		}
		PlayerMetFontainOnce = true;
	}

	/// <summary>
	/// Sets "NewShopItems" on the first merchant of this manager's lifetime and makes the merchant
	/// previousMenu, which LastMenuEqualsShop tests. Like the fountain, it marks the post-fight
	/// state AfterSpecial.
	/// </summary>
	public void DoMerchant() {
		Debug.Log("DoMerchant called");
		BlankGUI();
		if (guiMerchant == null) {
			guiMerchant = Instantiate(prefabGuiMerchant) as UIRoot;
		}
		if(!merchantActive){
			PlayerPrefs.SetInt("Profile" + profile + "NewShopItems", 1);
			merchantActive = true;
		}
		Debug.Log(guiMerchant);
		previousMenu = guiMerchant;
		Debug.Log(guiMerchant.gameObject.activeInHierarchy);
		guiMerchant.gameObject.SetActive(true);
		Debug.Log(guiMerchant.gameObject.activeInHierarchy);
		GetComponent<SkilltreeAchievements>().FoundMerchants++;

		guiPostFightMenu.GetComponent<UIPostfightState>().state = UIPostfightState.PostFightState.AfterSpecial;

		if(!PlayerMetMerchantOnce) {
			firstMerchantDialog.gameObject.SetActive(true);
		}
		PlayerMetMerchantOnce = true;
	}

	/// <summary>
	/// Same pattern as DoFountain, counting treasures and showing the first-treasure dialog once
	/// per manager.
	/// </summary>
	public void DoTreasure() {
		BlankGUI();
		if (guiTreasure == null) {
			guiTreasure = Instantiate(prefabGuiTreasure) as UIRoot;
		}
		guiTreasure.gameObject.SetActive(true);

		GetComponent<SkilltreeAchievements>().FoundTreasures++;

		guiPostFightMenu.GetComponent<UIPostfightState>().state = UIPostfightState.PostFightState.AfterSpecial;

		if(!PlayerMetTreasureOnce) {
			firstTreasureDialog.gameObject.SetActive(true);
		}
		PlayerMetTreasureOnce = true;
	}

	/// <summary>
	/// previousMenu must be set, or activating it throws.
	/// </summary>
	public void GoPreviousMenu() {
		BlankGUI();
		previousMenu.gameObject.SetActive(true);
	}

	/// <summary>
	/// Returning to pre-fight or post-fight means the player is back in the dungeon, so menu music
	/// stops and dungeon music resumes at 0.
	/// </summary>
	public void GoPreviousMenuBeforeSettings() {
		BlankGUI();
		if (lastGuiBeforeSettings == guiPreFightMenu || lastGuiBeforeSettings == guiPostFightMenu){
			mainMenuMusic.Stop();
			dungeon.ResumeMusic(0);
		}
		lastGuiBeforeSettings.gameObject.SetActive(true);
	}
	// GoBack function from diamondshop
	public void GoBackBeforeDiamondShop() {
		BlankGUI();
		lastGuiBeforeDiamondShop.gameObject.SetActive(true);
	}

	/// <summary>
	/// Compares against the merchant screen, not guiShop; previousMenu must be non-null.
	/// </summary>
	public bool LastMenuEqualsShop() {
		if (previousMenu.Equals(guiMerchant))
			Debug.Log("It is true... Damn it.");
		return previousMenu.Equals(guiMerchant);
	}

	#endregion

	#region Music stuff
	/// <summary>
	/// Adds the menu AudioSource to this object, loads "Music/" plus music_MainMenu from Resources
	/// and loops it. Volume comes from "OptionMusicVolume" or defaults to 1, and
	/// "OptionEffectVolume" is given a default of 1 if missing.
	/// </summary>
	private void InitializeMusic() {
		mainMenuMusic = gameObject.AddComponent<AudioSource>();
		mainMenuMusic.clip = (AudioClip)Resources.Load("Music/" + music_MainMenu, typeof(AudioClip));
		mainMenuMusic.playOnAwake = false;
		mainMenuMusic.loop = true;
		if (PlayerPrefs.HasKey("OptionMusicVolume"))
			mainMenuMusic.volume = PlayerPrefs.GetFloat("OptionMusicVolume");
		else
			mainMenuMusic.volume = 1f;
		if (!PlayerPrefs.HasKey("OptionEffectVolume"))
			PlayerPrefs.SetFloat("OptionEffectVolume", 1f);
		initMusic = true;
	}

	/// <summary>
	/// Ensures the source exists before stopping it, so a call before any music has played is
	/// harmless.
	/// </summary>
	private void BlankMusic() {
		if (!initMusic) InitializeMusic();
		if (mainMenuMusic.isPlaying) mainMenuMusic.Stop();
	}
	#endregion
	#region Some Managing

	/// <summary>
	/// Instantiates the dungeon template at dIndex (out of range throws), wires it to this manager
	/// and the player, and clears the run flags. renewStats refills HP and mana and zeroes the run
	/// counters; the index is persisted as "ActiveDungeon".
	/// </summary>
	public void StartDungeon(int dIndex, bool renewStats) {
		dungeon = Instantiate(dungeons[dIndex]) as Dungeon;
		dungeon.Manager = this;
		dungeon.player = player;
		
		PlayerRetreated = false;
		PlayerVictorious = false;
		if (renewStats) {
			player.HPNow = player.GetMaxHP();
			player.ManaNow = player.totalManaPoints();
			
			player.mDefeatedBosses = 0;
			player.mCompletedLevels = 0;
			player.mLootedGold = 0;
		}
		
		PlayerPrefs.SetInt("Profile" + profile + "ActiveDungeon", dIndex);
	}

	/// <summary>
	/// Prefixes the localised "Stufe" text and, for random encounters, appends " (Boss)" and/or "
	/// (Elite)" in that order before writing the pre-fight label. The label is found by a fixed
	/// hierarchy path, so renaming any object on that path breaks this lookup.
	/// </summary>
	public void FillEncounterName(string pName) {
		pName = GetComponent<GUILoca>().Loca("Stufe") + " " + pName;

		if(encounter.encounterType == Encounter.EncounterType.random) {
			if(encounter.fighterTwo.GetComponent<Boss>()) pName += " (Boss)";
			if(encounter.fighterTwo.GetComponent<Monster>().elite) pName += " (Elite)";

			guiPreFightMenu.transform.Find("Camera/Anchor/Prefight/Monster/MonsterName").GetComponent<UILabel>().text = pName;
		}
	}
        
	public void SetShopGUIAsLastUI() {
		LastMenu = guiShop;
	}
        
	public void SetLastGUI(UIRoot pGui) {
		LastMenu = pGui;
	}

	/// <summary>
	/// Refreshes the HUD contents, shows it (which also picks the music) and only then sets the
	/// combat phase to initBattle; it returns true in every case.
	/// </summary>
	public bool StartCombat(GameObject pSource) {
		bool rValue = true;
		UpdateFightGui();
		ShowCombatHUD();
		encounter.GetComponent<Combat>().combatPhase = Combat.CombatPhase.initBattle;
		return rValue;
	}

	/// <summary>
	/// If CheckVictorious handled the last boss, nothing more happens. Otherwise the encounter and
	/// scenario are destroyed; Destroy takes effect at the end of the frame, so the name checks
	/// below still work. An alive player who has not beaten the last boss goes on to the next
	/// encounter; any other case ends the dungeon.
	/// </summary>
	public void EndEncounter(bool pProceedLevel) {
		if (!CheckVictorious()) {
			Debug.Log("Encounter = " + encounter.name + ", last boss: " + lastBoss.name + " proceed:" + pProceedLevel);
			Destroy(encounter.gameObject);
			Destroy(scenario);
			if (encounter.gameObject.name != lastBoss.name && player.HPNow > 0) {
				Debug.Log(encounter.gameObject.name + " is not the last boss");
				dungeon.DoNextEncounter(pProceedLevel);
			} else {
				Debug.Log(encounter.GetComponent<Monster>().name + " was the last boss. End of dungeon reached.");
				dungeon.EndOfDungeon(false, false);
			}
		}
	}


	/// <summary>
	/// Reopening the pre-fight screen reruns its dialog checks only if it is not already active.
	/// </summary>
	public void ResumeCurrentEncouter() {
		ShowPreFightMenu();
	}

	/// <summary>
	/// Spawns the "GUI NoAction" resource at the world origin with no rotation.
	/// </summary>
	private void DoNoActionFloater() {
		Vector3 spawnPos;
		spawnPos.x = 0;
		spawnPos.y = 0;
		spawnPos.z = 0;
		UIRoot prefab = (UIRoot)Instantiate(Resources.Load("GUI NoAction", typeof(UIRoot)), spawnPos, Quaternion.identity);
	}
        
	/// <summary>
	/// Adds one point up to the maximum, persists the count and timestamp, and heals 5% of max HP.
	/// Example: max 150 gives RoundToInt(7.5) = 8, and HP 147 + 8 is clamped to 150. Labels on the
	/// active screen are refreshed by calling their OnEnable.
	/// </summary>
	private void AddActionPoint(){
		if (player != null) {
			if (player.actionPoints < player.maxActionPoints) {
				player.actionPoints++;
			}
			PlayerPrefs.SetInt("Profile" + profile + "PlayerActionPoints", player.actionPoints);

			SaveDateTime();

			if (player.GetMaxHP() > player.HPNow) {
				player.HPNow += Mathf.RoundToInt(player.GetMaxHP() * 0.05f);
				if (player.GetMaxHP() < player.HPNow) {
					player.HPNow = player.GetMaxHP();
				}
			}

			// refresh the active bar action labelss

			if (ActiveGui() != null) {
				UIRoot gui = ActiveGui();
				BarActionLabels[] actionLabels = gui.GetComponentsInChildren<BarActionLabels>();
				foreach (BarActionLabels actionLabel in actionLabels)
					actionLabel.OnEnable();
			}
		}
	}

	/// <summary>
	/// Screens are checked in a fixed order and later matches overwrite earlier ones, so if several
	/// are active the one checked last wins, merchant highest. The diamond shop, race and profile
	/// screens are not checked; when only those are showing it returns null and logs an error.
	/// </summary>
	private UIRoot ActiveGui() {
		UIRoot result = null;

		if (guiMainMenu != null && guiMainMenu.gameObject.activeSelf) result = guiMainMenu;
		if (guiSettings != null && guiSettings.gameObject.activeSelf) result = guiSettings;
		if (guiDungeonMenu != null && guiDungeonMenu.gameObject.activeSelf) result = guiDungeonMenu;
		if (guiPreFightMenu != null && guiPreFightMenu.gameObject.activeSelf) result = guiPreFightMenu;
		if (guiCombatHUD != null && guiCombatHUD.gameObject.activeSelf) result = guiCombatHUD;
		if (guiPostFightMenu != null && guiPostFightMenu.gameObject.activeSelf) result = guiPostFightMenu;
		if (guiPlayerDeath != null && guiPlayerDeath.gameObject.activeSelf) result = guiPlayerDeath;
		if (guiSkills != null && guiSkills.gameObject.activeSelf) result = guiSkills;
		if (guiInventory != null && guiInventory.gameObject.activeSelf) result = guiInventory;
		if (guiShop != null && guiShop.gameObject.activeSelf) result = guiShop;
		if (guiAchievements != null && guiAchievements.gameObject.activeSelf) result = guiAchievements;
		if (guiTreasure != null && guiTreasure.gameObject.activeSelf) result = guiTreasure;
		if (guiFountain != null && guiFountain.gameObject.activeSelf) result = guiFountain;
		if (guiMerchant != null && guiMerchant.gameObject.activeSelf) result = guiMerchant;
		if (result == null) Debug.LogError("LastGUI is not set!", gameObject);
		return result;
	}

	/// <summary>
	/// Grants one point per full interval elapsed, capped at the maximum. Example: 7.5 minutes
	/// gives (int)(7.5 / 2) = 3. Nothing happens at 2 minutes or less, and because SaveDateTime
	/// moves the clock to now, the 1.5-minute remainder is not carried over.
	/// </summary>
	private void CheckAgainstAPTime() {
		double minutes = (System.DateTime.Now - lastAPdateTime).TotalMinutes;
		if (minutes > minutesToRegen) {
			int rAmount = (int)(minutes / minutesToRegen);
			if(player.actionPoints + rAmount > player.maxActionPoints) {
				player.actionPoints = player.maxActionPoints;
			}else
				player.actionPoints += rAmount;
			PlayerPrefs.SetInt("Profile" + profile + "PlayerActionPoints", player.actionPoints);
			SaveDateTime();
		}
	}

	/// <summary>
	/// The clock only moves forward; an earlier system time keeps the stored value. The string uses
	/// DateTime.ToString, so its format follows the current culture.
	/// </summary>
	private void SaveDateTime() {
		if(System.DateTime.Now > lastAPdateTime)
			lastAPdateTime = System.DateTime.Now;
		else
			Debug.Log("Player is attempting to cheat by time travel");
		PlayerPrefs.SetString("Profile" + profile + "LastAPDateTime", lastAPdateTime.ToString());
	}

	/// <summary>
	/// Uses the Minutes component of the elapsed time, not the total. With a 2-minute interval: 0 s
	/// elapsed gives 1 and seconds "00", so "2"; 45 s gives "1" with "15"; exactly 60 s gives 0
	/// with "00", so "1".
	/// </summary>
	public string GetRemainingAPMinutes() {
		double rValue = (minutesToRegen - 1) - (System.DateTime.Now - lastAPdateTime).Minutes;
		if (GetRemainingAPSeconds() == "00")
			return (rValue + 1).ToString();
		else
			return rValue.ToString();
	}

	/// <summary>
	/// Counts down from the Seconds component: 0 gives 60, shown as "00"; 53 gives "07"; 15 gives
	/// "45".
	/// </summary>
	public string GetRemainingAPSeconds() {
		double rValue = 60 - (System.DateTime.Now - lastAPdateTime).Seconds;
		if (rValue == 60)
			return "00";
		else if (rValue < 10)
			return "0" + rValue.ToString();
		return rValue.ToString();
	}

	/// <summary>
	/// Only the HUD is null-checked; encounter must be set.
	/// </summary>
	public void UpdateFightGui() {
		if (guiCombatHUD != null && encounter.fighterTwo != null) {
			guiCombatHUD.GetComponent<UpdateUI>().UpdateTheUI();
		}
	}

	/// <summary>
	/// Relies on guiPreFightMenu being set, which Awake does from the template.
	/// </summary>
	public bool PrefightIsActive() {
		return guiPreFightMenu.gameObject.activeSelf;
	}

	public bool GUIDeathIsActive() {
		if (guiPlayerDeath == null)
			return false;
		return guiPlayerDeath.gameObject.activeSelf;
	}

	public bool PostfightIsActive() {
		return guiPostFightMenu.gameObject.activeSelf;
	}
	#endregion

	/// <summary>
	/// Hides every screen when the manager is disabled or destroyed.
	/// </summary>
	void OnDisable() {
		BlankGUI();
	}

	public bool CheckForMainMenu(){
		if(guiMainMenu != null && guiMainMenu.gameObject.activeSelf)
			return true;
		return false;
	}

	#region Achievements
	/// <summary>
	/// Returns early when the player already has the achievement, so its rewards are paid once per
	/// id. A new achievement pays experience, gold and diamonds and queues a popup, which
	/// ShowMainMenu clears.
	/// </summary>
	public void GiveAchievement(string aID) {
		AchievementManager tAchievements = GetComponent<AchievementManager>();
		if (tAchievements.HasPlayerAchieved(aID))
			return;
		tAchievements.GivePlayerAchievement(aID);
		Achievement tAchievement = tAchievements.GetAchievementFromList(aID);
		// The login count in ManagerStart runs before the profile's player is loaded; then no one takes it.
		if (player != null) {
			player.GetExperience(tAchievement.giveXP);
			player.IncreaseGold(tAchievement.giveGold, false);
			player.IncreaseDiamonds(tAchievement.giveDiamond);
		}
		PopupEvent tPopup = new PopupEvent();
		tPopup.Init(tAchievements.GetAchievementNumber(aID));
		popupEventList.Add(tPopup);
	}
    #endregion
}
