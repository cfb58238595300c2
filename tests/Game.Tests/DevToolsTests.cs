using UnityEngine;
using Xunit;

public class DevToolsTests : GameTest
{
	public override void Dispose()
	{
		base.Dispose();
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
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B);
		Assert.Empty(Driver.GuiLines);

		// Keys held over two frames show the overlay once.
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		Assert.Equal(new[] { "Game Speed", "<1>", "Gold: 200", "[+100]", "Diamonds:1", "[+50]" }, Driver.GuiLines);
		Driver.PressGuiButton("+100");
		Driver.Advance(0.5f);
		Assert.Equal(300, Manager.Player.Gold);
		Assert.Equal("300", Driver.Find("MainMenu/Money/Gold/Value").GetComponent<UILabel>().text);
		Assert.Contains("Gold: 300", Driver.GuiLines);

		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		Assert.False(Manager.showDebugGui);
		Assert.Empty(Driver.GuiLines);
		Assert.Empty(Driver.Errors);
	}

	// The developers' scene opened by name after a first game, with that profile picked: the city.
	static void Workshop()
	{
		NewGame();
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
		tHidden.gameObject.SetActive(false);
		Click("Workshop/Fonts");
		Assert.Equal(20, tShown.fontSize);
		Assert.Equal(20, tHidden.fontSize);

		Click("Workshop/LevelUp");
		Assert.Equal(4, Manager.Player.level);
		Click("Workshop/NoHP");
		Assert.Equal(0, Manager.Player.HPNow);
		Click("Workshop/OneHP");
		Assert.Equal(1, Manager.Player.HPNow);
		Assert.Empty(Driver.Errors);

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
		Assert.Same(Driver.Find("Workshop/Dungeon").GetComponent<Dungeon>(), Manager.dungeon);
		Assert.Equal("Level 1 Raging mosquito (Boss)", Driver.Find("Prefight/Monster/MonsterName").GetComponent<UILabel>().text);
		Encounter tFirst = Manager.encounter;
		Click("Workshop/Encounter");
		Assert.NotSame(tFirst, Manager.encounter);
		Assert.Equal("Level 2 Mosquito", Driver.Find("Prefight/Monster/MonsterName").GetComponent<UILabel>().text);
		Assert.Null(Driver.Find("Workshop/Encounter"));
		Assert.Equal(2, PlayerPrefs.GetInt("Profile1ActiveDungeonLevel"));

		Combat tCombat = Manager.encounter.GetComponent<Combat>();
		Click("Moskito/Fight");
		Assert.NotNull(tCombat.GetCombatRound());
		Assert.Null(Driver.Find("Moskito/Fight"));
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
		UnityEngine.Random.InitState(7);
		NewGame();
		EnterWood();
		Driver.Key(KeyCode.E, KeyCode.D, KeyCode.B, KeyCode.G);
		Driver.SetGuiSlider(0, pSpeed);
		Driver.Step();
		Assert.Contains("<" + pSpeed + ">", Driver.GuiLines);
		Assert.Equal(pSpeed, Time.timeScale);
		int tHP = Manager.Player.HPNow + Manager.encounter.fighterTwo.HPNow;
		Assert.True(NGUIDriver.Click("PreFight/Camera/Anchor/Prefight/StartCombat"));
		int tFrames = 0;
		for (; tFrames < 900 && Manager.Player.HPNow + Manager.encounter.fighterTwo.HPNow == tHP; tFrames++)
			Driver.Step();
		return tFrames * Driver.FrameTime;
	}

	[Fact]
	public void TheGameSpeedSliderHalvesTheSpeedOfAFight()
	{
		float tNormal = FirstBlowAt(1);
		float tHalf = FirstBlowAt(0.5f);
		Assert.InRange(tNormal, 0.1f, 5);
		Assert.InRange(tHalf, 2 * tNormal - 0.1f, 2 * tNormal + 0.1f);
	}

	[Fact]
	public void TheAspectIsStoredInBucketsBeforeTheGameLoads()
	{
		int[,] tScreens = { { 1024, 768 }, { 1450, 1000 }, { 1280, 800 }, { 1280, 720 } };
		float[] tRatios = { 0.75f, 0.85f, 0.9f, 1f };
		for (int i = 0; i < tRatios.Length; i++)
		{
			Screen.width = tScreens[i, 0];
			Screen.height = tScreens[i, 1];
			Driver.LoadScene("Preload");
			Assert.Equal(tRatios[i], PlayerPrefs.GetFloat("AspectRatio"));
		}
		Assert.Equal(new[] { "AspectRation == 0.9f" }, Driver.Errors);
	}

	[Fact]
	public void AFourThreeScreenOpensTheNormalScreensWhereNoSmallOneExists()
	{
		Screen.width = 1024;
		Screen.height = 768;
		NewGame();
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
		CounterScale tCounter = Make<CounterScale>("Counter");
		DevScaleable tScaled = Make<DevScaleable>("Scaled");
		Driver.Step();
		Assert.Equal(new[] { "Cannot counterscale Counter, because there is no AspectRatio key" }, Driver.Errors);
		Assert.Equal(Vector3.one, tCounter.transform.localScale);

		PlayerPrefs.SetFloat("AspectRatio", 0.75f);
		tCounter = Make<CounterScale>("Counter");
		tScaled = Make<DevScaleable>("Scaled");
		Driver.Step();
		Assert.Equal(new Vector3(1.25f, 1.25f, 1), tCounter.transform.localScale);
		Assert.Equal(new Vector3(0.75f, 0.75f, 1), tScaled.transform.localScale);

		// Only the 4:3 setting is counter-scaled.
		PlayerPrefs.SetFloat("AspectRatio", 0.9f);
		tCounter = Make<CounterScale>("Counter");
		tScaled = Make<DevScaleable>("Scaled");
		Driver.Step();
		Assert.Equal(Vector3.one, tCounter.transform.localScale);
		Assert.Equal(new Vector3(0.9f, 0.9f, 1), tScaled.transform.localScale);
	}

	// A scroll view holding a card at pCardX, and on the card an image at y 10, scale 2.
	static T Card<T>(float pCardX, System.Type pCard) where T : Component
	{
		GameObject tScroll = new GameObject("Scroll");
		tScroll.AddComponent<UIScrollView>();
		GameObject tCard = new GameObject("Card");
		tCard.AddComponent(pCard.Name);
		tCard.transform.parent = tScroll.transform;
		tCard.transform.localPosition = new Vector3(pCardX, 0, 0);
		GameObject tImage = new GameObject("Image");
		tImage.transform.parent = tCard.transform;
		tImage.transform.localPosition = new Vector3(0, 10, 0);
		tImage.transform.localScale = new Vector3(2, 2, 1);
		return tImage.AddComponent<T>();
	}

	[Fact]
	public void CardsShrinkAndFadeWithTheirDistanceFromTheMiddle()
	{
		// Within 150 of the middle full size, 0.5 + 75 / distance beyond; the skill cards take 0.9 of that.
		ScaleToMid tSkill = Card<ScaleToMid>(300, typeof(Showcase));
		ScaleToMidInv tShop = Card<ScaleToMidInv>(-300, typeof(ShopShowcase));
		UIScaleToMidDiamonds tNear = Card<UIScaleToMidDiamonds>(100, typeof(ShowcaseDiamonds));
		UIScaleToMidDiamonds tFar = Card<UIScaleToMidDiamonds>(337.5f, typeof(ShowcaseDiamonds));
		UIScaleToMidDiamonds tLeft = Card<UIScaleToMidDiamonds>(-337.5f, typeof(ShowcaseDiamonds));
		foreach (UIScaleToMidDiamonds d in new[] { tNear, tFar, tLeft })
			d.gameObject.AddComponent<UIPanel>();
		Driver.Step();
		Assert.Equal(1.35f, tSkill.transform.localScale.x, 4);
		Assert.Equal(7.5f, tSkill.transform.localPosition.y, 4);
		Assert.Equal(new Vector3(1.5f, 1.5f, 1), tShop.transform.localScale);
		Assert.Equal(new Vector3(2, 2, 1), tNear.transform.localScale);
		Assert.Equal(1f, tNear.GetComponent<UIPanel>().alpha);
		Assert.Equal(0.5f, tFar.GetComponent<UIPanel>().alpha, 4);
		// The left side starts fading 50 later.
		Assert.Equal(1f, tLeft.GetComponent<UIPanel>().alpha);

		// Scrolling the skill card to the middle brings it back to 0.9 of its size and its place.
		tSkill.transform.parent.parent.localPosition = new Vector3(-300, 0, 0);
		Driver.Step();
		Assert.Equal(1.8f, tSkill.transform.localScale.x, 4);
		Assert.Equal(10f, tSkill.transform.localPosition.y, 4);

		// Without a scroll view above it an inventory card keeps its size.
		ScaleToMidInv tLoose = Make<ScaleToMidInv>("Loose");
		tLoose.transform.localScale = new Vector3(2, 2, 1);
		Driver.Step();
		Assert.Equal(new Vector3(2, 2, 1), tLoose.transform.localScale);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheViewportFollowsItsAnchors()
	{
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
		Assert.Same(tMain, tViewport.sourceCamera);
		Assert.True(new Rect(0.1f, 0.2f, 0.2f, 0.3f) == tCam.rect);
		Assert.Equal(0.6f, tCam.orthographicSize, 4);

		tViewport.bottomRight.position = new Vector3(600, 0, 0);
		Driver.Step();
		Assert.True(new Rect(0.1f, 0, 0.5f, 0.5f) == tCam.rect);
		Assert.Equal(1f, tCam.orthographicSize, 4);
	}
}
