/*
 * Assembles the scene the game code runs in, before any frame: an orthographic camera sized to a
 * 640 by 1136 screen, the GUI object with its handler and screen list, the inactive game-play
 * object with bear, walls, play area and fruit manager, plus fruit, effect and screen templates.
 * Prefab records each top-level template in mlistPrefabs and Child parents an object under an
 * existing one; Build turns the recorded objects into templates only at the end, after every field
 * that refers to them is set. Set assigns public fields by name through reflection, standing in
 * for the editor's inspector, so each name passed must match a public instance field of its
 * target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene that Unity would load: camera, the GUI object with every screen prefab, the
/// game-play object, the fruit, ball, holder and effect prefabs. Art and sound are blank
/// placeholders with names only.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// Portrait screen size in pixels; Program.ShowBoard divides the width into 10 columns of 64
	/// px.
	/// </summary>
	public const int ScreenWidth = 640;
	public const int ScreenHeight = 1136;
	// 200 pixels a world unit puts the bear near the bottom of the screen and the fruit it throws
	// (about y 172 px) inside grid row 1, where the board's placement code expects it.
	public const float PixelsPerUnit = 200f;
	/// <summary>
	/// Filled by every Prefab call during Build and emptied at its end, so a second Build starts
	/// with an empty list.
	/// </summary>
	static List<GameObject> mlistPrefabs = new List<GameObject>();

	public static GuiHandler Build()
	{
		Engine.SetScreenSize(ScreenWidth, ScreenHeight);
		// 1136 / (2 × 200) = 2.84 world units from centre to top, and 640 / 400 = 1.6 units from
		// centre to either side.
		float halfHeight = ScreenHeight / (2f * PixelsPerUnit);
		float halfWidth = ScreenWidth / (2f * PixelsPerUnit);

		GameObject camObj = new GameObject("Main Camera");
		camObj.tag = "MainCamera";
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		// An orthographic size is half the visible height, so 2.84 units shows exactly the 1136 px
		// at 200 px a unit.
		cam.orthographicSize = halfHeight;
		camObj.AddComponent<AudioSource>();
		camObj.AddComponent<FpsScr>();

		// Frames 1 to 30 are registered under one path with the index appended; the count matches
		// the 30 given to the XpBar's ProgressBarScript below.
		for (int i = 1; i <= 30; i++)
		{
			Engine.RegisterResource("GameScene/popUp/GameOver/BarAnimation/" + i, Tex("BarAnimation" + i));
		}

		// The game-play object starts inactive: GuiHandler shows it when a round starts.
		GameObject gamePlay = new GameObject("GamePlay");
		gamePlay.SetActive(false);
		GameObject mainMenu = new GameObject("MainMenu");
		Child(mainMenu, "MenuBackground", 0, 0, 5).AddComponent<frontBg>()._instructionTexture = Tex("instruction");

		GameObject guiObj = new GameObject("GUI");
		GameObject bgSound = Child(guiObj, "BackGroundSound", 0, 0, 0);
		bgSound.AddComponent<AudioSource>();

		// FriutManager, XML_Csharp and a CustomTimer share one object.
		GameObject managerObj = Child(gamePlay, "FruitManager", 0, 0, 0);
		GameObject animObj = Child(gamePlay, "AnimationHandler", 0, 0, 0);
		FriutManager fruitManager = managerObj.AddComponent<FriutManager>();
		XML_Csharp xml = managerObj.AddComponent<XML_Csharp>();
		managerObj.AddComponent<CustomTimer>();
		AnimationHandler animation = animObj.AddComponent<AnimationHandler>();
		animObj.AddComponent<CustomTimer>();

		GuiHandler gui = guiObj.AddComponent<GuiHandler>();
		gui._mainMenu = mainMenu;
		gui._gamePlay = gamePlay;
		gui._animationHandler = animation;
		gui._friutManager = fruitManager;
		gui._xmlHandler = xml;
		gui._objBackGroundSound = bgSound;
		// Clips named "music0" to "music4" and "effect0" to "effect8".
		gui._audio = Clips("music", 5);
		gui._audioEffect = Clips("effect", 9);

		// The bear, its aim indicator and the walls.
		GameObject bear = Child(gamePlay, "Bear", 0, -2.1f, -1f);
		bear.AddComponent<scalePlayer>();
		Animation clips = bear.AddComponent<Animation>();
		// Each clip is added under its own name; Program.Show prints the current clip's name for
		// the bear.
		foreach (string clip in new string[] { "Idle", "Waiting", "Win", "Throw", "CornerLeft", "Left", "middle", "right", "CornerRight", "Fail", "Dance", "DanceMedium", "DanceHigh", "DanceHighScore" })
		{
			clips.AddClip(new AnimationClip { name = clip }, clip);
		}
		GameObject indicator = Child(gamePlay, "Indicator", 0, -1.7f, -1.4f);
		indicator.AddComponent<Renderer>().material = new Material { name = "indicator" };
		changeTexture indicatorTex = indicator.AddComponent<changeTexture>();
		// Each field gets a texture named without its leading underscore, e.g. _tomato gets
		// "tomato".
		SetTextures(indicatorTex, "_tomato", "_mango", "_orange", "_grapes", "_leman", "_apple", "_woodApple", "_pumpkin", "_multicolor", "_slicer", "_rowCutter", "_chainHook");
		// With halfWidth 1.6 the left wall's centre is at x -2.1 and, being 1 unit wide, its inner
		// face lies on the screen's left edge at -1.6; the right wall mirrors it.
		Wall(gamePlay, "leftWall", -halfWidth - 0.5f, 0, 1, 40);
		Wall(gamePlay, "rightWall", halfWidth + 0.5f, 0, 1, 40);
		// The top wall's inner face is at 2.84 + 1.5 - 0.5 = 3.84, one unit above the top edge;
		// the bottom wall's inner face is on the bottom edge at -2.84.
		Wall(gamePlay, "upWall", 0, halfHeight + 1.5f, 40, 1);
		Wall(gamePlay, "downWall", 0, -halfHeight - 0.5f, 40, 1);

		// The play area: background, themed effects and borders.
		GameObject playArea = Child(gamePlay, "PlayArea", 0, 0, 2);
		scaleGameObject area = playArea.AddComponent<scaleGameObject>();
		area.mGuiHandler = gui;
		area._bgTex2D = new Texture2D[] { Tex("1"), Tex("2"), Tex("3"), Tex("4") };
		area._leftFrame2D = new Texture2D[] { Tex("leftFrame1"), Tex("leftFrame2"), Tex("leftFrame3") };
		area._rightFrame2D = new Texture2D[] { Tex("rightFrame1"), Tex("rightFrame2"), Tex("rightFrame3") };
		area._topFrame2D = new Texture2D[] { Tex("topFrame1"), Tex("topFrame2"), Tex("topFrame3") };
		// Each part is a child at z 2 with a material named after it.
		foreach (string part in new string[] { "Plane2dBack", "leftBoarder", "rightBoarder", "topBoarder" })
		{
			Child(playArea, part, 0, 0, 2).AddComponent<Renderer>().material = new Material { name = part };
		}
		foreach (string effect in new string[] { "leafFall", "storm", "SnowIce", "WaterFall", "LeafLeft", "LeafRight", "ButterFly", "beesLeft", "beesRight" })
		{
			Child(playArea, effect, 0, 0, 1);
		}

		GameObject spriteManager = Child(gamePlay, "SpriteManager", 0, 0, 0);
		spriteManager.AddComponent<LinkedSpriteManager>();
		// Read from disk relative to the program's folder, not the working directory.
		spriteManager.AddComponent<SpriteAtlasDataHandler>()._atlasData = new TextAsset(ReadData("data/atlas.txt"));

		xml._iminCol = 0;
		xml._imaxCol = 4;
		xml._animationHandler = animation;
		// Index i holds levels/(i+1).xml, so level files 1 to 15 fill slots 0 to 14.
		xml.xmlDefinition = new TextAsset[15];
		for (int i = 0; i < 15; i++)
		{
			xml.xmlDefinition[i] = new TextAsset(ReadData("levels/" + (i + 1) + ".xml"));
		}

		animation._bearObj = bear;
		animation._indicator = indicator;
		animation._cam = cam;
		animation._manager = fruitManager;
		animation._xmlCsharp = xml;
		animation.mobjGuiHandler = gui;

		fruitManager._cam = cam;
		// Ten columns, matching the ten 64 px columns Program.ShowBoard draws.
		fruitManager._iTotalColoumn = 10;
		fruitManager._irowVisible = 5;
		fruitManager._iColSift = 0;
		fruitManager._animationHandler = animation;
		fruitManager.mobjGuiHandler = gui;
		fruitManager._spriteManager = spriteManager;
		BuildFruitPrefabs(fruitManager);

		CScreenManager screens = guiObj.AddComponent<CScreenManager>();
		// Screens are built before the templates are made, since BuildScreens adds to mlistPrefabs
		// too.
		screens._screens = BuildScreens();
		// Built whole first, then taken out of the scene as templates.
		foreach (GameObject prefab in mlistPrefabs)
		{
			// Runs after all wiring, so each field filled above already refers to the object that
			// becomes the template.
			Engine.MakePrefab(prefab);
		}
		// Cleared so the list does not keep references to the templates.
		mlistPrefabs.Clear();
		return gui;
	}

	static void BuildFruitPrefabs(FriutManager manager)
	{
		// The holder's SpringJoint is also what Program.ShowBoard uses to find board cells.
		GameObject holder = Prefab("FruitHolder", 0, 0, -1.5f);
		Body(holder);
		holder.AddComponent<SpringJoint>();
		holder.AddComponent<moveDown>();
		manager._FruitPrefeb = holder;

		GameObject ball = Prefab("BallFruit", 0, 0, -1.5f);
		ball.transform.localScale = new Vector3(1.185f, 1.185f, 1.185f);
		ball.AddComponent<SpriteData>();
		// The ball's collider radius is 0.4, smaller than the 0.45 given to board fruit.
		ball.AddComponent<SphereCollider>().radius = 0.4f;
		ball.AddComponent<BallHandler>();
		ball.AddComponent<MoveToScr>();
		ball.AddComponent<ScaleTo>();
		ball.AddComponent<scaleBallFruit>();
		manager._ballFruitPrefeb = ball;
		GameObject next = Prefab("NextFruit", 1.5f, -3.5f, -1.5f);
		next.AddComponent<SpriteData>();
		next.AddComponent<SphereCollider>().radius = 0.4f;
		manager._nextFruit = next;

		foreach (string field in new string[] { "_apple", "_coconut", "_grapes", "_honey", "_leman", "_mango", "_multicolor", "_orange", "_pumpkin", "_rowCutter", "_slicer", "_timePower", "_tomato", "_woodApple" })
		{
			// The template is named after the field without its underscore, e.g. _apple holds a
			// template named "apple".
			GameObject fruit = Prefab(field.Substring(1), 0, 0, -1.5f);
			fruit.transform.localScale = new Vector3(1.185f, 1.185f, 1.185f);
			Body(fruit);
			fruit.AddComponent<SphereCollider>().radius = 0.45f;
			fruit.AddComponent<setTag>();
			fruit.AddComponent<scaleFruit>();
			Set(manager, field, fruit);
		}

		foreach (string field in new string[] { "_sparkStar", "_sparkBlast", "_fruitBlastOrange", "_fruitBlastGrape", "_fruitBlastLemon", "_fruitBlastMango", "_fruitBlastApple", "_fruitBlastGApple", "_fruitBlastTomato", "_comboEffect", "_sparkSurrounding" })
		{
			// Effect templates sit at z -2, in front of the fruit at z -1.5.
			Set(manager, field, Prefab(field.Substring(1), 0, 0, -2f));
		}
		// Effect returns the Renderer, so its gameObject is what gets stored.
		manager._pointHanging = Effect("pointHanging").gameObject;
		manager._pointHanging.AddComponent<MoveHangingPoint>();
		manager._point = Effect("point").gameObject;
		manager._point.AddComponent<movePoint>();
		manager._sparkle = Effect("sparkle").gameObject;
		manager._sparkle.AddComponent<Sparkle>();
		manager._powerShader = Prefab("powerShader", 0, 0, -2f);
		manager._powerShader.AddComponent<Light>();
		manager._powerShader.AddComponent<light>();
		manager._LineSpark = Prefab("LineSpark", 0, 0, -2f);
		manager._LineSpark.AddComponent<LineRenderer>();
		manager._LineSpark.AddComponent<LineSpark>();
		manager._LineRope = Prefab("LineRope", 0, 0, -2f);
		manager._LineRope.AddComponent<LineRenderer>();
		manager._LineRope.AddComponent<LineRope>();
		// Arguments are start x, y then end x, y: the combo popup rises from (0.5, 0.6) to (0.5,
		// 0.8).
		manager._combo = Popup("Combo", 0.5f, 0.6f, 0.5f, 0.8f);
		manager._timeMover = Popup("TimeMover", 0.5f, 0.5f, 0.85f, 0.95f);
		manager._comboTex = new Texture2D[] { Tex("x2"), Tex("x3"), Tex("x4"), Tex("x5") };
	}

	// The screens, as prefabs named the way CScreenManager.LoadScreen asks for them.
	static GameObject[] BuildScreens()
	{
		// Created once as standalone templates and handed to several handlers below, so those
		// handlers share the same label and bar objects.
		GameObject playButton = Button(null, "PlayBtn", 0.5f, 0.3f);
		GameObject lifeLabel = Label("LifeRemain", 0.2f, 0.95f, "");
		GameObject moneyLabel = Label("MoneyRemain", 0.5f, 0.95f, "");
		GameObject levelLabel = Label("LevelUp", 0.8f, 0.95f, "");
		GameObject xpBar = Prefab("XpBar", 0.3f, 0.9f, 0);
		xpBar.AddComponent<GUITexture>();
		xpBar.AddComponent<ProgressBarScript>()._iNumberofTextures = 30;
		GameObject xpRewardLabel = Label("XpReward", 0.3f, 0.5f, "");
		GameObject moneyRewardLabel = Label("MoneyReward", 0.7f, 0.5f, "");
		GameObject moneyReward = Popup("MoneyRewardAnimation", 0.5f, 0.5f, 0.5f, 0.95f);
		GameObject xpReward = Popup("XpRewardAnimation", 0.5f, 0.5f, 0.3f, 0.9f);

		GameObject first = Screen("MainMenuBtnHandlerFirst", "HooneyPlusBtn", "DollarPlusBtn", "HelpBtn", "InviteBtn");
		mainMenuBtnHandler firstMenu = first.AddComponent<mainMenuBtnHandler>();
		firstMenu._playButton = playButton;
		firstMenu._lifeRemain = lifeLabel;
		firstMenu._levelUp = levelLabel;
		firstMenu._lifeBar = xpBar;

		GameObject second = Screen("MainMenuBtnHandlerSecond", "btnPlaySecond", "HooneyPlusBtn", "DollarPlusBtn", "HelpBtn", "MusicBtnMenuOn", "Settings", "RemoveAdds", "btnRateApp", "showAchivement", "showLeaderBoard");
		mainMenuBtnHandlerSecond secondMenu = second.AddComponent<mainMenuBtnHandlerSecond>();
		// A thin bar, 0.4 wide by 0.02 high, with an inactive "life" child.
		GameObject lifeBarMenu = Child(second, "lifeBarMenu", 0.3f, 0.85f, 0);
		lifeBarMenu.transform.localScale = new Vector3(0.4f, 0.02f, 1);
		lifeBarMenu.AddComponent<GUITexture>();
		lifeBarMenu.AddComponent<MenuProgressBarScript>();
		Child(lifeBarMenu, "life", 0.3f, 0.85f, 0).SetActive(false);
		// Passing the screen makes these labels children of it rather than templates of their own.
		secondMenu._objLifeRemain = Label("lifeText", 0.2f, 0.95f, "", second);
		secondMenu.nexthoneytime = Label("nexthoneytime", 0.2f, 0.9f, "", second).GetComponent<GUIText>();
		// Finds buttons that Screen created from the item list, so each name here must appear in
		// that list.
		secondMenu._SettingsBtn = second.transform.Find("Settings").gameObject;
		secondMenu._SoundButton = second.transform.Find("MusicBtnMenuOn").gameObject;
		secondMenu._moneyRemain = moneyLabel;
		secondMenu._levelUp = levelLabel;
		secondMenu._descriptionText = Label("DescriptionText", 0.5f, 0.45f, "");
		secondMenu._descriptionText.AddComponent<GUITexture>();
		secondMenu._descriptionImage = new Texture2D[10];
		for (int i = 0; i < 10; i++)
		{
			// Slots 0 to 8 get PowerDescription1 to 9; slot 9 gets SelectPowerUp.
			secondMenu._descriptionImage[i] = Tex(i == 9 ? "SelectPowerUp" : "PowerDescription" + (i + 1));
		}
		// Three parallel arrays because the handler's field names are spelt differently per power:
		// for i = 1, "timer" gives timerLock and timerUnLock, and "_timer" gives the selected icon
		// field.
		string[] powers = { "Pumpkin", "Timer", "MultiColor", "Slicer", "RowCutter" };
		string[] slots = { "_pumpkin", "timer", "multicolor", "slicer", "rowCutter" };
		string[] chosen = { "_pumpkin", "_timer", "_multicolor", "_slicer", "_rowcutter" };
		for (int i = 0; i < powers.Length; i++)
		{
			// Powers spread across the screen at x 0.1, 0.3, 0.5, 0.7 and 0.9.
			float x = 0.1f + 0.2f * i;
			// The first power, the pumpkin, gets no locked button.
			if (i > 0)
			{
				Set(secondMenu, slots[i] + "Lock", Button(null, powers[i] + "Lock", x, 0.6f));
			}
			Set(secondMenu, slots[i] + "UnLock", Button(null, powers[i] + "Btn", x, 0.6f));
			GameObject icon = Prefab(powers[i] + "Selected", x, 0.6f, 0);
			icon.AddComponent<GUITexture>();
			Set(secondMenu, chosen[i], icon);
		}

		GameObject play = Screen("GamePlayBtnHandler");
		play.AddComponent<CustomTimer>();
		GamePlayBtnHandler playHandler = play.AddComponent<GamePlayBtnHandler>();
		playHandler._pauseButton = Button(null, "PauseBtn", 0.9f, 0.95f);
		playHandler._timeText = Label("TimeText", 0.5f, 0.95f, "");
		playHandler._timeOut = Label("TimeOut", 0.5f, 0.5f, "Time Out");

		GameObject over = Screen("GameOverPopUp", "GameOverShareBtn", "GameOverSkipBtn", "HooneyPlusBtn", "DollarPlusBtn", "HelpBtn", "MusicBtnMenu");
		gameOverHandler overHandler = over.AddComponent<gameOverHandler>();
		overHandler._score = Label("Score", 0.5f, 0.6f, "");
		overHandler._xpReward = xpRewardLabel;
		overHandler._moneyReward = moneyRewardLabel;
		overHandler._moneyRemain = moneyLabel;
		overHandler._lifeBar = xpBar;
		overHandler._levelUp = levelLabel;
		overHandler._scoreTitle = Label("ScoreTitle", 0.5f, 0.7f, "Score");
		overHandler._highScoreTitle = Label("HighScoreTitle", 0.5f, 0.7f, "New High Score");
		overHandler._moneyRewardAnimation = moneyReward;
		overHandler._xpRewardAnimation = xpReward;
		overHandler.shareBtn = new Texture2D[] { Tex("shareOff"), Tex("shareOn") };
		overHandler.skipBtn = new Texture2D[] { Tex("skipOff"), Tex("skipOn") };

		GameObject levelUp = Screen("levelUpPopUp", "levelUpShareBtn", "levelUpSkipBtn", "HooneyPlusBtn", "DollarPlusBtn", "HelpBtn", "MusicBtnMenu");
		levelUpHandler levelHandler = levelUp.AddComponent<levelUpHandler>();
		levelHandler._levelUpText = Label("LevelUpText", 0.5f, 0.6f, "");
		levelHandler._xpReward = xpRewardLabel;
		levelHandler._moneyReward = moneyRewardLabel;
		levelHandler._moneyRemain = moneyLabel;
		levelHandler._lifeBar = xpBar;
		levelHandler._levelUp = levelLabel;
		levelHandler._moneyRewardAnimation = moneyReward;
		levelHandler._xpRewardAnimation = xpReward;

		GameObject newPower = Screen("NewPowerUpPopUp", "levelUpShareBtn", "levelUpSkipBtn", "HelpBtn", "MusicBtnMenu");
		Child(newPower, "NewPowerUp", 0.5f, 0.6f, 0).AddComponent<GUITexture>();
		NewPowerUpHandler newPowerHandler = newPower.AddComponent<NewPowerUpHandler>();
		newPowerHandler._moneyRemain = moneyLabel;
		newPowerHandler._lifeBar = xpBar;
		newPowerHandler._levelUp = levelLabel;
		newPowerHandler.PowerUpImages = new Texture2D[] { Tex("NewPumpkin"), Tex("NewTimer"), Tex("NewMultiColor"), Tex("NewSlicer"), Tex("NewRowCutter") };

		GameObject energy = Screen("EnergyShop", "ShopBtnOne", "ShopBtnTwo", "ShopBtnThree", "BackBtn", "WatchVideoBtn", "HelpBtn", "MusicBtnMenu");
		// Tagged "VideoBtn" after Screen created it; the cash shop and the two want popups tag
		// their video buttons the same way.
		energy.transform.Find("WatchVideoBtn").gameObject.tag = "VideoBtn";
		energyShopHandler energyHandler = energy.AddComponent<energyShopHandler>();
		energyHandler._LifeRemain = lifeLabel;
		energyHandler._lifeBar = xpBar;
		energyHandler._levelUp = levelLabel;
		energyHandler._anyPurchase = Label("AnyPurchase", 0.5f, 0.15f, "Any purchase removes the ads");

		GameObject cash = Screen("CashShop", "ShopBtnOne", "ShopBtnTwo", "ShopBtnThree", "BackBtn", "WatchVideoBtn", "HelpBtn", "MusicBtnMenu");
		cash.transform.Find("WatchVideoBtn").gameObject.tag = "VideoBtn";
		FruitCashShopHandler cashHandler = cash.AddComponent<FruitCashShopHandler>();
		cashHandler._moneyRemain = moneyLabel;
		cashHandler._lifeBar = xpBar;
		cashHandler._levelUp = levelLabel;
		// Both shops share one purchase label object.
		cashHandler._anyPurchase = energyHandler._anyPurchase;

		GameObject wantHoney = Screen("WantHoneyPopUp", "GoNowBtn", "levelUpSkipBtn", "WatchVideo", "HelpBtn", "MusicBtnMenu");
		wantHoney.transform.Find("WatchVideo").gameObject.tag = "VideoBtn";
		HoneyPurchaseHandler honeyHandler = wantHoney.AddComponent<HoneyPurchaseHandler>();
		honeyHandler._LifeRemain = lifeLabel;
		honeyHandler._lifeBar = xpBar;
		honeyHandler._levelUp = levelLabel;

		GameObject wantCash = Screen("WantCashPopUp", "GoNowBtn", "levelUpSkipBtn", "WatchVideo", "HelpBtn", "MusicBtnMenu");
		wantCash.transform.Find("WatchVideo").gameObject.tag = "VideoBtn";
		WantToShowCashPurcahseHandler wantCashHandler = wantCash.AddComponent<WantToShowCashPurcahseHandler>();
		wantCashHandler._moneyRemain = moneyLabel;
		wantCashHandler._lifeBar = xpBar;
		wantCashHandler._levelUp = levelLabel;

		GameObject help = Screen("helpPopUp", "BackBtn");
		help.AddComponent<helpPopUpHandler>();

		// The three pause screens differ only in name and share one button list.
		GameObject forest = Screen("PausePopUpForest", PauseButtons);
		forest.AddComponent<pausePopUpHandler>();
		GameObject ice = Screen("PausePopUpIce", PauseButtons);
		ice.AddComponent<pausePopUpHandler>();
		GameObject rock = Screen("PausePopUpRock", PauseButtons);
		rock.AddComponent<pausePopUpHandler>();

		return new GameObject[] { first, second, play, over, levelUp, newPower, energy, cash, wantHoney, wantCash, help, forest, ice, rock };
	}

	/// <summary>
	/// A static initializer, so it is filled before BuildScreens reads it.
	/// </summary>
	static readonly string[] PauseButtons = { "ResumeBtn", "RestartBtn", "HomeBtn" };

	// A screen prefab: a panel that plays the entry animation, and one button per item name,
	// stacked down the screen.
	static GameObject Screen(string name, params string[] items)
	{
		GameObject screen = Prefab(name, 0, 0, 0);
		// The panel's start and end scale are equal, so its movement only moves and never resizes;
		// it starts after 0.1 s and takes 0.3 s.
		GameObject panel = Child(screen, "Panel", 0.5f, 0.5f, -1);
		panel.AddComponent<GUITexture>();
		movement entry = panel.AddComponent<movement>();
		entry._EndPos = new Vector3(0.5f, 0.5f, -1);
		entry._StartScale = new Vector2(0.9f, 0.6f);
		entry._EndScale = new Vector2(0.9f, 0.6f);
		entry._FadeOut = false;
		entry._InitialStartDelay = 0.1f;
		entry._duration = 0.3f;
		for (int i = 0; i < items.Length; i++)
		{
			// Items alternate columns and step down 0.08: item 0 at (0.3, 0.8), item 1 at (0.7,
			// 0.72), item 2 at (0.3, 0.64).
			Button(screen, items[i], i % 2 == 0 ? 0.3f : 0.7f, 0.8f - 0.08f * i);
		}
		return screen;
	}

	static GameObject Button(GameObject screen, string name, float x, float y)
	{
		// Without a screen the button becomes a standalone template.
		GameObject button = screen == null ? Prefab(name, x, y, 0) : Child(screen, name, x, y, 0);
		button.transform.localScale = new Vector3(0.18f, 0.05f, 1);
		// Both the shown texture and the normal-state texture are named after the button.
		button.AddComponent<GUITexture>().texture = Tex(name);
		button.AddComponent<GUIItemButton>()._texNormalState = Tex(name);
		return button;
	}

	static GameObject Label(string name, float x, float y, string text, GameObject screen = null)
	{
		GameObject label = screen == null ? Prefab(name, x, y, 0) : Child(screen, name, x, y, 0);
		label.AddComponent<GUIText>().text = text;
		return label;
	}

	static GameObject Popup(string name, float x, float y, float endX, float endY)
	{
		GameObject popup = Prefab(name, x, y, 0);
		// The popup shrinks from 0.2 by 0.1 to 0.1 by 0.05 while moving to its end point, after
		// 0.2 s and over 0.5 s.
		popup.transform.localScale = new Vector3(0.2f, 0.1f, 1);
		popup.AddComponent<GUITexture>();
		ComboGUI combo = popup.AddComponent<ComboGUI>();
		combo._EndPos = new Vector3(endX, endY, 0);
		combo._StartScale = new Vector2(0.2f, 0.1f);
		combo._EndScale = new Vector2(0.1f, 0.05f);
		combo._InitialStartDelay = 0.2f;
		combo._duration = 0.5f;
		return popup;
	}

	static Renderer Effect(string name)
	{
		Renderer renderer = Prefab(name, 0, 0, -2f).AddComponent<Renderer>();
		renderer.material = new Material { name = name };
		return renderer;
	}

	static void Wall(GameObject parent, string name, float x, float y, float width, float height)
	{
		// Walls sit at z -1.5, the fruit's depth, and the box is 10 deep along z.
		BoxCollider box = Child(parent, name, x, y, -1.5f).AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 10);
	}

	static void Body(GameObject obj)
	{
		Rigidbody body = obj.AddComponent<Rigidbody>();
		// A kinematic body without gravity is moved only by code, never by the physics step.
		body.isKinematic = true;
		body.useGravity = false;
	}

	static GameObject Prefab(string name, float x, float y, float z)
	{
		GameObject obj = new GameObject(name);
		obj.transform.position = new Vector3(x, y, z);
		// Recorded so Build can turn it into a template at the end.
		mlistPrefabs.Add(obj);
		return obj;
	}

	static GameObject Child(GameObject parent, string name, float x, float y, float z)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		// Position is set after parenting and is in world space, so the child ends up at (x, y, z)
		// wherever its parent is.
		obj.transform.position = new Vector3(x, y, z);
		return obj;
	}

	static Texture2D Tex(string name)
	{
		return new Texture2D(name);
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
		{
			clips[i] = new AudioClip(name + i);
		}
		return clips;
	}

	static void SetTextures(object target, params string[] fields)
	{
		foreach (string field in fields)
		{
			// Strips the leading underscore: "_mango" loads texture "mango".
			Set(target, field, Tex(field.Substring(1)));
		}
	}

	// Sets a public field by name, as the editor's inspector does.
	static void Set(object target, string field, object value)
	{
		// GetField returns null when no public instance field has that name, and the call then
		// throws.
		target.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);
	}

	static string ReadData(string path)
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, path));
	}
}
