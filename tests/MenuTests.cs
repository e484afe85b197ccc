/*
 * Drives the menus, pop-ups, power-up picks, life timer and pause screens through Host clicks,
 * hovers, keys and frames. It then checks the saved PlayerPrefs, the current screen's name,
 * GUIText texts and the NativePlatform log. Each test starts from the fresh game GameTest builds.
 * SecondMenuAt and several tests write prefs only after the first menu has had a second to settle,
 * so the launch defaults are already saved and the written values are the ones the next screen
 * reads.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Host.Find gives null for a name with no object (see the Assert.Null checks below), so asking
	/// for a missing item throws here instead of returning an empty text.
	/// </summary>
	static string Text(string name)
	{
		return Host.Find(name).GetComponent<GUIText>().text;
	}

	/// <summary>
	/// The one frame after pointing lets the hover take effect before the caller asserts on it.
	/// </summary>
	static void Hover(string name)
	{
		Assert.True(Host.Point(name));
		Host.Run(1);
	}

	/// <summary>
	/// The first Wait lets the first menu leave its Entering state, since clicks before that are
	/// ignored. Level and coins are set before Play so the second menu opens with them.
	/// </summary>
	static void SecondMenuAt(int level, int coins)
	{
		Wait(1);
		PlayerPrefs.SetInt("levelUp", level);
		PlayerPrefs.SetInt("moneyRemain", coins);
		Click("PlayBtn");
		Wait(1);
	}

	static string Achievements()
	{
		// Each log line starting with "Send_Achievement " (17 characters) gives its id, in the
		// order sent. With none sent, the result is "".
		return string.Join(" ", NativePlatform.Log.Where(l => l.StartsWith("Send_Achievement ")).Select(l => l.Substring(17)));
	}

	[Fact]
	public void FirstLaunchSavesDefaultsAndShowsTheFirstMenu()
	{
		Wait(1);
		// Launch defaults in key order: lifeRemain 5, moneyRemain 500, levelUp 1, sound 0.
		Assert.Equal(new[] { 5, 500, 1, 0 }, new[] { "lifeRemain", "moneyRemain", "levelUp", "sound" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal(0f, PlayerPrefs.GetFloat("Xp"));
		Assert.Equal("MainMenuBtnHandlerFirst", Screen());
		Assert.Equal("5", Text("LifeRemain"));
		Assert.Equal("1", Text("LevelUp"));
		// With Xp 0 the bar rests at its start x of 0.09, compared to three decimals.
		Assert.Equal(0.09f, Host.Find("XpBar").transform.position.x, 3);
	}

	[Fact]
	public void LaterLaunchKeepsTheSavedValues()
	{
		PlayerPrefs.SetInt("lifeRemain", 2);
		PlayerPrefs.SetInt("moneyRemain", 80);
		PlayerPrefs.SetInt("levelUp", 4);
		PlayerPrefs.SetFloat("Xp", 0.5f);
		// Prefs are not deleted here, so rebuilding the scene acts as a second launch that finds
		// the saved values.
		Engine.Reset();
		NativePlatform.Reset();
		SceneBuilder.Build();
		Wait(2);
		Assert.Equal(80, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Equal("2", Text("LifeRemain"));
		Assert.Equal("4", Text("LevelUp"));
		// Xp 0.5 puts the bar at 0.21, the same end the ProgressBarScript test gets for 0.5.
		Assert.Equal(0.21f, Host.Find("XpBar").transform.position.x, 2);
	}

	[Fact]
	public void PlayOpensTheSecondMenuAndRemovesTheFirstMenusObjects()
	{
		OpenSecondMenu();
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
		Assert.Null(Host.Find("PlayBtn"));
		Assert.Null(Host.Find("LifeRemain"));
		Assert.Null(Host.Find("XpBar"));
		// Exactly one LevelUp clone remains: the first menu's is gone and the second menu has its
		// own.
		Assert.Single(Engine.SceneObjects, o => o.name == "LevelUp(Clone)");
		Assert.Equal("5", Text("lifeText"));
	}

	[Fact]
	public void PlayWithNoLivesOpensWantHoney()
	{
		Wait(1);
		PlayerPrefs.SetInt("lifeRemain", 0);
		Click("PlayBtn");
		// There is no Wait after the click, so the pop-up is current at once.
		Assert.Equal("WantHoneyPopUp", Screen());
	}

	[Theory]
	[InlineData("HooneyPlusBtn", "EnergyShop")]
	[InlineData("DollarPlusBtn", "CashShop")]
	[InlineData("HelpBtn", "helpPopUp")]
	public void FirstMenuButtonsOpenTheirScreen(string button, string screen)
	{
		Wait(1);
		Click(button);
		Assert.Equal(screen, Screen());
		// The GuiScreen pref keeps the screen that opened the shop or help.
		Assert.Equal("MainMenuBtnHandlerFirst", PlayerPrefs.GetString("GuiScreen"));
	}

	[Fact]
	public void ClickBeforeTheScreenSettlesDoesNothing()
	{
		// Two frames after start, the first menu is still Entering, so the click below is dropped.
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Entering, Host.CurrentScreen().meState);
		Click("HelpBtn");
		Wait(1);
		Assert.Equal("MainMenuBtnHandlerFirst", Screen());
	}

	[Fact]
	public void DisabledButtonIgnoresClicks()
	{
		Wait(1);
		Host.Find("HelpBtn").GetComponent<GUIItemButton>().setDisabled(true);
		Click("HelpBtn");
		Assert.Equal("MainMenuBtnHandlerFirst", Screen());
		Host.Find("HelpBtn").GetComponent<GUIItemButton>().setDisabled(false);
		Click("HelpBtn");
		Assert.Equal("helpPopUp", Screen());
	}

	[Fact]
	public void LoadingAScreenRunsTheOldScreensExitCallBack()
	{
		Wait(1);
		PlayerPrefs.SetInt("lifeRemain", 0);
		Click("PlayBtn");
		Wait(1);
		bool called = false;
		// Replacing the pop-up's callBack shows that loading the help screen calls the old
		// screen's exit callback.
		Handler<HoneyPurchaseHandler>().callBack = () => called = true;
		Click("HelpBtn");
		Assert.True(called);
		Assert.Equal("helpPopUp", Screen());
	}

	[Theory]
	[InlineData(2, 0)]
	[InlineData(3, 1)]
	[InlineData(5, 2)]
	[InlineData(7, 3)]
	[InlineData(10, 4)]
	public void PowerUpButtonsUnlockByLevel(int level, int unlocked)
	{
		SecondMenuAt(level, 500);
		Assert.NotNull(Host.Find("PumpkinBtn"));
		string[] powers = { "Timer", "MultiColor", "Slicer", "RowCutter" };
		for (int i = 0; i < powers.Length; i++)
		{
			Assert.Equal(i < unlocked, Host.Find(powers[i] + "Btn") != null);
			Assert.Equal(i >= unlocked, Host.Find(powers[i] + "Lock") != null);
		}
	}

	[Theory]
	[InlineData(2, "")]
	[InlineData(3, "23")]
	[InlineData(5, "26 23 22")]
	[InlineData(8, "27 23 22 24")]
	[InlineData(15, "28 23 22 24 25")]
	public void SecondMenuSendsLevelAndUnlockAchievements(int level, string ids)
	{
		SecondMenuAt(level, 500);
		Assert.Equal(ids, Achievements());
	}

	[Fact]
	public void AchievementsAreSentOnlyOnce()
	{
		SecondMenuAt(5, 500);
		Click("HelpBtn");
		Wait(1);
		Click("BackBtn");
		Wait(1);
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
		// Coming back to the second menu from help sends no achievement twice.
		Assert.Equal("26 23 22", Achievements());
	}

	[Theory]
	[InlineData("Pumpkin", 200)]
	[InlineData("Timer", 500)]
	[InlineData("MultiColor", 750)]
	[InlineData("Slicer", 1000)]
	[InlineData("RowCutter", 1000)]
	public void PickChargesItsPriceAndPickingAgainRefunds(string power, int price)
	{
		SecondMenuAt(10, 3000);
		Click(power + "Btn");
		Assert.Equal(3000 - price, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Equal("" + (3000 - price), Text("MoneyRemain"));
		Assert.NotNull(Host.Find(power + "Selected"));
		Click(power + "Btn");
		Assert.Equal(3000, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Null(Host.Find(power + "Selected"));
	}

	[Fact]
	public void LeavingTheSecondMenuButByPlayRevertsThePicks()
	{
		SecondMenuAt(1, 500);
		Click("PumpkinBtn");
		Click("HooneyPlusBtn");
		Assert.Equal("EnergyShop", Screen());
		// The Pumpkin pick cost 200, leaving 300; opening the shop gives it back.
		Assert.Equal(500, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Null(Host.Find("PumpkinSelected"));
	}

	[Fact]
	public void TooFewCoinsOpensWantCashAndRevertsThePicks()
	{
		SecondMenuAt(3, 600);
		Click("PumpkinBtn");
		Click("TimerBtn");
		Assert.Equal("WantCashPopUp", Screen());
		// Pumpkin takes 600 down to 400, which is below Timer's 500, so WantCash opens and the
		// Pumpkin 200 is refunded too.
		Assert.Equal(600, PlayerPrefs.GetInt("moneyRemain"));
	}

	[Fact]
	public void LockedPowerUpButtonDoesNothing()
	{
		SecondMenuAt(1, 5000);
		Click("TimerLock");
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
		Assert.Equal(5000, PlayerPrefs.GetInt("moneyRemain"));
	}

	[Theory]
	[InlineData(1, "PumpkinBtn", "PowerDescription1")]
	[InlineData(1, "TimerLock", "PowerDescription2")]
	[InlineData(3, "TimerBtn", "PowerDescription3")]
	[InlineData(1, "RowCutterLock", "PowerDescription8")]
	[InlineData(10, "RowCutterBtn", "PowerDescription9")]
	[InlineData(1, null, "SelectPowerUp")]
	public void HoverShowsThePowerUpDescription(int level, string button, string image)
	{
		SecondMenuAt(level, 500);
		Hover("PumpkinBtn");
		// Moving the pointer off every item resets the description; with no further hover, the
		// null case stays on SelectPowerUp.
		Engine.SetPointer(1, 1);
		Host.Run(1);
		if (button != null)
		{
			Hover(button);
		}
		Assert.Equal(image, Host.Find("DescriptionText").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void MusicButtonTogglesTheSoundPref()
	{
		OpenSecondMenu();
		AudioSource music = Gui._objBackGroundSound.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// A sound pref of 1 means muted: the first click sets 1 and stops the music, the second
		// sets 0 and plays it.
		Click("MusicBtnMenuOn");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.False(music.isPlaying);
		Click("MusicBtnMenuOn");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.True(music.isPlaying);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void BackKeyQuitsOnlyWhenTheSecondMenuIsSettled(bool settled)
	{
		Wait(1);
		Click("PlayBtn");
		// Wait(0) runs no frames, so the second menu is still entering and the back key neither
		// quits nor logs ApplicationQuit.
		Wait(settled ? 1 : 0);
		Host.Key(KeyCode.Escape);
		Assert.Equal(settled, Engine.QuitRequested);
		Assert.Equal(settled, NativePlatform.Log.Contains("ApplicationQuit"));
	}

	[Theory]
	[InlineData(9, 10)]
	[InlineData(10, 10)]
	public void OneLifeWhenNextHoneyTimePassesUpToTen(int lives, int after)
	{
		OpenSecondMenu();
		PlayerPrefs.SetInt("lifeRemain", lives);
		// A time one second past is due now. DateTime.ToString drops fractions of a second, so the
		// saved times are exact only to the second.
		PlayerPrefs.SetString("NextHoneyTime", DateTime.Now.AddSeconds(-1).ToString());
		Host.Run(1);
		Assert.Equal(after, PlayerPrefs.GetInt("lifeRemain"));
		// At 10 lives nothing is added, yet the next time is still moved 14–15 minutes ahead.
		Assert.Equal("" + after, Text("lifeText"));
		Assert.InRange(DateTime.Parse(PlayerPrefs.GetString("NextHoneyTime")), DateTime.Now.AddMinutes(14), DateTime.Now.AddMinutes(15));
		if (after == 10)
		{
			Assert.Equal("00:00", Text("nexthoneytime"));
		}
	}

	[Fact]
	public void CountdownShowsTheTimeToTheNextLife()
	{
		OpenSecondMenu();
		PlayerPrefs.SetString("NextHoneyTime", DateTime.Now.AddSeconds(205).ToString());
		Host.Run(1);
		// 205 s is 3 min 25 s; the range 3:20–3:25 allows for the frame and truncation. Minutes
		// are not zero-padded here, unlike the 00:00 at full lives.
		Assert.Matches("^3:2[0-5]$", Text("nexthoneytime"));
	}

	[Theory]
	[InlineData(2, true, 5)]
	[InlineData(3, true, 3)]
	[InlineData(2, false, 2)]
	public void AwayHalfAnHourGivesThreeLivesBelowThree(int lives, bool halfHour, int after)
	{
		Wait(1);
		PlayerPrefs.SetInt("lifeRemain", lives);
		// Where the clock allows, the time away runs from the last twelve o'clock, or under half an hour across the hour.
		DateTime now = DateTime.Now;
		// For example, at 15:40 the half-hour case goes 180 minutes back and the short case 29.
		// Below three lives the expected gain is three (2 becomes 5); at 3 nothing changes.
		int minutes = halfHour ? (now.Hour % 12 == 0 ? 30 : now.Hour % 12 * 60) : Math.Min(29, now.Minute + 1);
		Host.Away(minutes);
		Assert.Equal(after, PlayerPrefs.GetInt("lifeRemain"));
	}

	[Theory]
	[InlineData(0, "PausePopUpForest")]
	[InlineData(1, "PausePopUpForest")]
	[InlineData(2, "PausePopUpIce")]
	[InlineData(3, "PausePopUpRock")]
	public void PauseOpensThePopUpOfTheTheme(int background, string screen)
	{
		StartRound();
		// The theme index is set after the round starts; 0 and 1 both give the forest pop-up.
		Gui._iRandBg = background;
		Click("PauseBtn");
		Assert.Equal(screen, Screen());
		Assert.False(Gui._friutManager.enabled);
	}

	[Fact]
	public void ResumeGoesOnWithTheTimeItHad()
	{
		StartRound();
		Click("PauseBtn");
		// TimeAppear read at pause time is the remaining seconds; five paused seconds must leave
		// it unchanged on resume.
		string left = "" + PlayerPrefs.GetInt("TimeAppear");
		Wait(5);
		Click("ResumeBtn");
		Host.Run(1);
		Assert.Equal("GamePlayBtnHandler", Screen());
		Assert.Equal(left, Text("TimeText"));
		Assert.True(Gui._friutManager.enabled);
		Wait(2);
		Assert.NotEqual(left, Text("TimeText"));
	}

	[Fact]
	public void BackKeyPausesTheRoundAndBackKeyResumesIt()
	{
		StartRound();
		Host.Key(KeyCode.Escape);
		Assert.StartsWith("PausePopUp", Screen());
		Wait(1);
		Host.Key(KeyCode.Escape);
		Assert.Equal("GamePlayBtnHandler", Screen());
		Assert.True(Gui._bGameResume);
	}

	[Fact]
	public void RestartGivesANewBoardAndNinetySeconds()
	{
		StartRound();
		// Board pieces are the objects carrying a SpringJoint; after the restart every old one
		// compares equal to null and new ones exist.
		GameObject[] board = Engine.SceneObjects.Where(o => o.GetComponent<SpringJoint>() != null).ToArray();
		Wait(3);
		Click("PauseBtn");
		Wait(1);
		Click("RestartBtn");
		Wait(1);
		Assert.Equal("GamePlayBtnHandler", Screen());
		Assert.All(board, o => Assert.True(o == null));
		Assert.Contains(Engine.SceneObjects, o => o.GetComponent<SpringJoint>() != null);
		Assert.Equal("90", Text("TimeText"));
		Wait(4);
		// Four seconds after the restart the 90-second clock reads 85–89, allowing for rounding.
		Assert.InRange(int.Parse(Text("TimeText")), 85, 89);
	}

	[Fact]
	public void HomeGoesToTheSecondMenuAndHidesTheRound()
	{
		StartRound();
		Click("PauseBtn");
		Wait(1);
		Click("HomeBtn");
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
		Assert.False(Gui._gamePlay.activeSelf);
		Assert.True(Gui._mainMenu.activeSelf);
	}

	[Theory]
	[InlineData("MainMenuBtnHandlerFirst", false)]
	[InlineData("MainMenuBtnHandlerSecond", true)]
	public void HelpReturnsToTheScreenThatOpenedIt(string opener, bool backKey)
	{
		// The first menu opens help with its BackBtn; the second menu opens it and returns by the
		// back key.
		Wait(1);
		if (opener == "MainMenuBtnHandlerSecond")
		{
			OpenSecondMenu();
		}
		Click("HelpBtn");
		Wait(1);
		if (backKey)
		{
			Host.Key(KeyCode.Escape);
		}
		else
		{
			Click("BackBtn");
		}
		Assert.Equal(opener, Screen());
	}
}
