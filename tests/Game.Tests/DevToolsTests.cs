/*
 * Drives the game through a test driver to check its developer tools. These are a debug overlay
 * toggled by a four-key chord, the workshop scene's helper buttons, aspect-ratio buckets stored at
 * preload and the scaling that follows them, card scaling and fading by distance from the middle,
 * a button manager and a viewport camera that follows anchors. NewGame and Workshop build the
 * starting states that later tests extend. Tests that change the screen size rely on Dispose
 * putting back 1280×720.
 */
using UnityEngine;
using Xunit;

public class DevToolsTests : GameTest
{
	public override void Dispose()
	{
		base.Dispose();
		// The size is put back after the base cleanup so a changed screen does not carry into the
		// next test; 1280×720 is the size that stores the 1.0 aspect bucket.
		Screen.width = 1280;
		Screen.height = 720;
	}


	// A first launch in English, the tutorial skipped and an elf picked: the city.
	static void NewGame()
	{
		Boot();
		Click("Tutorial/Step1/Skip");
		Click("Elf");
		Assert.True(Manager.CheckForMainMenu());
	}

	[Fact]
	public void TheFourKeysShowTheOverlayWhoseButtonAddsGold()
	{
		NewGame();
		Assert.Empty(Driver.GuiLines);
		// Three of the four keys alone leave the overlay hidden.
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B);
		Assert.Empty(Driver.GuiLines);

		// Keys held over two frames show the overlay once.
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		// The slider shows the game speed in angle brackets, and each currency is followed by its
		// own add button.
		Assert.Equal(new[] { "Game Speed", "<1>", "Gold: 200", "[+100]", "Diamonds:1", "[+50]" }, Driver.GuiLines);
		Driver.PressGuiButton("+100");
		// The half second lets the city's gold label catch up before it is read.
		Driver.Advance(0.5f);
		Assert.Equal(300, Manager.Player.Gold);
		Assert.Equal("300", Driver.Find("MainMenu/Money/Gold/Value").GetComponent<UILabel>().text);
		Assert.Contains("Gold: 300", Driver.GuiLines);

		// Pressing the chord again later hides the overlay.
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		Assert.False(Manager.showDebugGui);
		Assert.Empty(Driver.GuiLines);
		Assert.Empty(Driver.Errors);
	}

	// The developers' scene opened by name after a first game, with that profile picked: the city.
	static void Workshop()
	{
		NewGame();
		// The workshop scene loads on top of the running game, and the half second lets its
		// profile choice appear.
		Driver.LoadScene("DungeonWorkshop");
		Driver.Advance(0.5f);
		Click("Profile1");
		Assert.True(Manager.CheckForMainMenu());
	}

	[Fact]
	public void TheWorkshopHelpersSetLanguageFontsLevelAndHP()
	{
		Workshop();
		Click("Workshop/English");
		Assert.Equal("English", PlayerPrefs.GetString("Profile1Language"));

		UILabel tShown = Driver.Find("MainMenu/Level/Value").GetComponent<UILabel>();
		UILabel tHidden = Driver.Find("MainMenu/Buttons/Shop/Label").GetComponent<UILabel>();
		tShown.fontSize = 31;
		tHidden.fontSize = 12;
		// Two different sizes and a hidden label show that Fonts resets every label to 20,
		// inactive ones included.
		tHidden.gameObject.SetActive(false);
		Click("Workshop/Fonts");
		Assert.Equal(20, tShown.fontSize);
		Assert.Equal(20, tHidden.fontSize);

		Click("Workshop/LevelUp");
		// Skipping the tutorial starts the player at level 3, so one LevelUp gives 4.
		Assert.Equal(4, Manager.Player.level);
		Click("Workshop/NoHP");
		Assert.Equal(0, Manager.Player.HPNow);
		Click("Workshop/OneHP");
		Assert.Equal(1, Manager.Player.HPNow);
		Assert.Empty(Driver.Errors);

		// Reload loads the workshop scene again and brings the profile chooser back.
		Click("Workshop/Reload");
		Assert.Equal("DungeonWorkshop", Application.loadedLevelName);
		Assert.True(Driver.Find("Profiles(Clone)").activeSelf);
	}

	// From the city into Wald's first pre-fight screen.
	static void EnterWood()
	{
		Click("MainMenu/Buttons/Dungeon");
		Click("DungeonMenu(Clone)/Map/Go");
		Assert.True(Manager.PrefightIsActive());
	}

	[Fact]
	public void InTheWorkshopOneButtonMakesTheNextEncounterAndAnotherFightsIt()
	{
		Workshop();
		Click("Workshop/Enter");
		// Enter uses the workshop's own Dungeon component as the current dungeon.
		Assert.Same(Driver.Find("Workshop/Dungeon").GetComponent<Dungeon>(), Manager.dungeon);
		Assert.Equal("Level 1 Raging mosquito (Boss)", Driver.Find("Prefight/Monster/MonsterName").GetComponent<UILabel>().text);
		Encounter tFirst = Manager.encounter;
		Click("Workshop/Encounter");
		// Encounter builds a new encounter one level deeper, removes its own button and stores
		// level 2 as the active dungeon level.
		Assert.NotSame(tFirst, Manager.encounter);
		Assert.Equal("Level 2 Mosquito", Driver.Find("Prefight/Monster/MonsterName").GetComponent<UILabel>().text);
		Assert.Null(Driver.Find("Workshop/Encounter"));
		Assert.Equal(2, PlayerPrefs.GetInt("Profile1ActiveDungeonLevel"));

		Combat tCombat = Manager.encounter.GetComponent<Combat>();
		Click("Moskito/Fight");
		Assert.NotNull(tCombat.GetCombatRound());
		Assert.Null(Driver.Find("Moskito/Fight"));
		// Allows up to 20 simulated seconds and stops as soon as the post-fight screen shows.
		for (int i = 0; i < 20 && !Manager.PostfightIsActive(); i++)
			Driver.Advance(1f);
		Assert.True(Manager.encounter.fighterTwo.HPNow <= 0);
		Assert.True(Manager.PostfightIsActive());
		Assert.Empty(Driver.Errors);
	}

	// Real seconds from the pre-fight's fight button to the first blow, at the overlay's game speed.
	static float FirstBlowAt(float pSpeed)
	{
		Driver.Reset();
		// A reset and a fixed seed make both runs roll the same fight, so only the time scale
		// differs.
		UnityEngine.Random.InitState(7);
		NewGame();
		EnterWood();
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		// Slider 0 is the game speed, and the Step lets the overlay redraw with the new value.
		Driver.SetGuiSlider(0, pSpeed);
		Driver.Step();
		Assert.Contains("<" + pSpeed + ">", Driver.GuiLines);
		Assert.Equal(pSpeed, Time.timeScale);
		// The summed hit points change at the first blow, whichever side lands it.
		int tHP = Manager.Player.HPNow + Manager.encounter.fighterTwo.HPNow;
		Assert.True(NGUIDriver.Click("PreFight/Camera/Anchor/Prefight/StartCombat"));
		int tFrames = 0;
		// The cap of 900 frames ends the loop even if no blow comes.
		for (; tFrames < 900 && Manager.Player.HPNow + Manager.encounter.fighterTwo.HPNow == tHP; tFrames++)
			Driver.Step();
		// The frame count times the fixed frame time gives real seconds.
		return tFrames * Driver.FrameTime;
	}

	[Fact]
	public void TheGameSpeedSliderHalvesTheSpeedOfAFight()
	{
		float tNormal = FirstBlowAt(1);
		float tHalf = FirstBlowAt(0.5f);
		Assert.InRange(tNormal, 0.1f, 5);
		// At half speed the first blow comes twice as late, within 0.1 s; for example 1.2 s at
		// normal speed must become 2.3 to 2.5 s.
		Assert.InRange(tHalf, 2 * tNormal - 0.1f, 2 * tNormal + 0.1f);
	}

	[Fact]
	public void TheAspectIsStoredInBucketsBeforeTheGameLoads()
	{
		// Each screen pairs with the expected stored bucket at the same index; 1024×768 (1.33)
		// gives 0.75 and 1280×720 (1.78) gives 1.
		int[,] tScreens = { { 1024, 768 }, { 1450, 1000 }, { 1280, 800 }, { 1280, 720 } };
		float[] tRatios = { 0.75f, 0.85f, 0.9f, 1f };
		for (int i = 0; i < tRatios.Length; i++)
		{
			Screen.width = tScreens[i, 0];
			Screen.height = tScreens[i, 1];
			Driver.LoadScene("Preload");
			Assert.Equal(tRatios[i], PlayerPrefs.GetFloat("AspectRatio"));
		}
		// Across the four preloads, exactly this one error message is logged.
		Assert.Equal(new[] { "AspectRation == 0.9f" }, Driver.Errors);
	}

	[Fact]
	public void AFourThreeScreenOpensTheNormalScreensWhereNoSmallOneExists()
	{
		Screen.width = 1024;
		Screen.height = 768;
		NewGame();
		// At the 0.75 bucket the game opens the ReleaseIOS scene.
		Assert.Equal("ReleaseIOS", Application.loadedLevelName);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("AspectRatio"));

		Click("MainMenu/Buttons/Skills");
		Assert.True(Driver.Find("/Skills").activeSelf);
		Manager.ShowMainMenu(false);
		Driver.Key(KeyCode.Escape);
		Assert.True(Driver.Find("/Settings(Clone)").activeSelf);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void CounterScaleAndDevScaleableFollowTheStoredAspect()
	{
		// At 4:3 the skills screen shrinks to 0.75 and its card row is counter-scaled to 1.25.
		Screen.width = 1024;
		Screen.height = 768;
		NewGame();
		Click("MainMenu/Buttons/Skills");
		Assert.Equal(new Vector3(0.75f, 0.75f, 1), Driver.Find("/Skills").transform.localScale);
		Assert.Equal(new Vector3(1.25f, 1.25f, 1), Driver.Find("/Skills/ScrollView").transform.localScale);

		// Only the 4:3 setting is counter-scaled.
		Screen.width = 1280;
		Screen.height = 800;
		// The restart runs the preload again with the new size, so the 0.9 bucket is stored.
		Restart();
		Click("Profile1");
		Click("MainMenu/Buttons/Skills");
		Assert.Equal(new Vector3(0.9f, 0.9f, 1), Driver.Find("/Skills").transform.localScale);
		Assert.Equal(Vector3.one, Driver.Find("/Skills/ScrollView").transform.localScale);
	}

	static float Scale(string pPath)
	{
		return Driver.Find(pPath).transform.localScale.x;
	}

	static float Alpha(string pPath)
	{
		return Driver.Find(pPath).GetComponent<UIPanel>().alpha;
	}

	[Fact]
	public void CardsShrinkAndFadeWithTheirDistanceFromTheMiddle()
	{
		// Within 150 of the middle full size, 0.5 + 75 / distance beyond; the skill cards take 0.9 of that.
		NewGame();
		Click("MainMenu/Buttons/Skills");
		Assert.Equal(0.9f, Scale("Skills/ScrollView/Grid/Elementargeschoss/Icon"), 4);
		Click("Skills/ScrollView/Grid/SkillSlotCard");
		// Centring the slot card moves the icon out: 0.9 × (0.5 + 75 / d) = 0.7875 gives 0.5 + 75
		// / d = 0.875, so d = 200.
		Assert.Equal(0.7875f, Scale("Skills/ScrollView/Grid/Elementargeschoss/Icon"), 4);

		Manager.ShowMainMenu(false);
		Click("MainMenu/Buttons/Inventory");
		Assert.Equal(1f, Scale("Inventory(Clone)/ScrollView/InventarShouter/Card0/Icon"));
		// Here 0.875 = 0.5 + 75 / 200, so neighbouring cards are 200 apart.
		Assert.Equal(0.875f, Scale("Inventory(Clone)/ScrollView/InventarShouter/Card1/Icon"));
		// The cards fade from 300 to 375, the left side 50 later.
		Assert.Equal(0f, Alpha("Inventory(Clone)/ScrollView/InventarShouter/Card2/Icon"));
		Click("Inventory(Clone)/ScrollView/InventarShouter/Card3");
		// With Card3 centred, Card2 is 200 to the left and fully shown; Card1 is 400 to the left,
		// inside the left fade of 350 to 425, so alpha = (425 − 400) / 75 = 1/3.
		Assert.Equal(1f, Alpha("Inventory(Clone)/ScrollView/InventarShouter/Card2/Icon"));
		Assert.Equal(1f / 3, Alpha("Inventory(Clone)/ScrollView/InventarShouter/Card1/Icon"), 4);

		Manager.ShowMainMenu(false);
		Click("MainMenu/Buttons/Shop");
		Assert.Equal(1f, Scale("Shop(Clone)/Scroll/ShopShouter/ShopCard/Name"));
		Assert.True(Scale("Shop(Clone)/Scroll/ShopShouter/EnsuranceCard/Name") < 1);
		Assert.True(Scale("Shop(Clone)/Scroll/ShopShouter/SkillCard/Icon") < 1);
		Assert.Equal(0.875f, Scale("Shop(Clone)/SellScroll/SellShouter/Card1/Icon"));

		// The diamond packs fade beyond 300, the left side 50 later.
		Click("Shop(Clone)/MoreDiamonds");
		// 0.5 + 75 / d = 0.75 puts Pack3 300 from the middle.
		Assert.Equal(0.75f, Scale("DiamondShop(Clone)/Scroll/Pack3"));
		Transform tScroll = Driver.Find("DiamondShop(Clone)/Scroll").transform;
		// Moving the scroll by 37.5 puts Pack3 at 337.5, halfway through the fade of 300 to 375,
		// so alpha is 0.5.
		tScroll.localPosition = new Vector3(37.5f, 0, 0);
		Driver.Step();
		Assert.Equal(0.5f, Driver.Find("DiamondShop(Clone)/Scroll/Pack3").GetComponent<UIPanel>().alpha, 4);
		tScroll.localPosition = new Vector3(-337.5f, 0, 0);
		Driver.Step();
		Assert.Equal(1f, Driver.Find("DiamondShop(Clone)/Scroll/Pack1").GetComponent<UIPanel>().alpha);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheButtonManagerSwitchesOffAnyColliderAndGreysItsButtons()
	{
		GameObject tRow = new GameObject("Buttons");
		// The row starts inactive so the manager's enable-time work runs only after its private
		// disable array is set through reflection.
		tRow.SetActive(false);
		ButtonManager tManager = tRow.AddComponent<ButtonManager>();
		UIButton[] tButtons = { Make<UIButton>("One"), Make<UIButton>("Two") };
		foreach (UIButton tButton in tButtons)
		{
			tButton.gameObject.AddComponent<Collider>();
			tButton.gameObject.AddComponent<UISprite>();
		}
		typeof(ButtonManager).GetField("disable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tManager, tButtons);
		tRow.SetActive(true);
		foreach (UIButton tButton in tButtons)
		{
			// The click fails because the button's collider has been switched off.
			Assert.False(NGUIDriver.Click(tButton.name));
			Assert.Equal(Color.grey, tButton.GetComponent<UISprite>().color);
		}
	}

	[Fact]
	public void TheViewportFollowsItsAnchors()
	{
		// On a 1000×1000 screen the anchors' positions divided by 1000 give viewport fractions.
		Screen.width = 1000;
		Screen.height = 1000;
		Camera tMain = Make<Camera>("Main");
		GameObject tView = new GameObject("View");
		Camera tCam = tView.AddComponent<Camera>();
		UIViewport tViewport = tView.AddComponent<UIViewport>();
		tViewport.topLeft = new GameObject("TopLeft").transform;
		tViewport.bottomRight = new GameObject("BottomRight").transform;
		tViewport.topLeft.position = new Vector3(100, 500, 0);
		tViewport.bottomRight.position = new Vector3(300, 200, 0);
		tViewport.fullSize = 2;
		Driver.Step();
		// With no source camera set, the viewport takes the Main camera.
		Assert.Same(tMain, tViewport.sourceCamera);
		// TopLeft (100, 500) and BottomRight (300, 200) give x 0.1, y 0.2, width 0.2 and height
		// 0.3; the orthographic size is fullSize × height = 2 × 0.3 = 0.6.
		Assert.True(new Rect(0.1f, 0.2f, 0.2f, 0.3f) == tCam.rect);
		Assert.Equal(0.6f, tCam.orthographicSize, 4);

		tViewport.bottomRight.position = new Vector3(600, 0, 0);
		Driver.Step();
		// Moving the corner to (600, 0) gives width 0.5 and height 0.5, so the size becomes 2 ×
		// 0.5 = 1.
		Assert.True(new Rect(0.1f, 0, 0.5f, 0.5f) == tCam.rect);
		Assert.Equal(1f, tCam.orthographicSize, 4);
	}
}
