/*
 * Drives whole rounds through the game's UI and fruit manager and checks the board, score, timer,
 * bear animation, rewards and screens that result. Tests build boards by placing fruit in level
 * coordinates with Put and Support, throw a ball with Throw or ThrowFrom, advance frames with
 * Wait, Until or Host.Run, and then read the board back through Holders, Cell and At. Cell maps a
 * holder's screen position to a grid cell, and At looks up the holder in a given cell. Most tests
 * first call ClearBoard, so they start from a running round with an empty board and a fresh ball
 * held by the bear.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	FriutManager Fruit { get { return Gui._friutManager; } }

	/// <summary>
	/// Board fruit are the active scene objects that carry a SpringJoint; inactive or joint-less
	/// objects, such as the thrown ball, are not counted.
	/// </summary>
	static GameObject[] Holders()
	{
		return Engine.SceneObjects.Where(o => o.activeInHierarchy && o.GetComponent<SpringJoint>() != null).ToArray();
	}

	// Grid cell: 64 x 116.36 px tiles, row 0 at the bottom.
	static (int, int) Cell(GameObject obj)
	{
		// The row comes from screen y and the column from screen x, so a holder drawn at (300,
		// 500) px lands in row floor(500 / 116.36) = 4 and column floor(300 / 64) = 4.
		Vector3 p = Camera.main.WorldToScreenPoint(obj.transform.position);
		return ((int)Math.Floor(p.y / (64f * 1.8181818f)), (int)Math.Floor(p.x / 64f));
	}

	static string At(int row, int col)
	{
		// Returns the first holder whose cell matches, or null for an empty cell; a duplicate
		// holder in the same cell is not reported.
		GameObject holder = Holders().FirstOrDefault(o => Cell(o) == (row, col));
		return holder == null ? null : holder.name;
	}

	static string Text(string name)
	{
		// Throws if the cloned label does not exist yet, so callers must wait until that screen
		// has been built.
		return GameObject.Find(name + "(Clone)").GetComponent<GUIText>().text;
	}

	static string Bear()
	{
		return GameObject.Find("Bear").GetComponent<Animation>().clip.name;
	}

	static void Until(Func<bool> done)
	{
		// Runs at most 6000 frames and returns quietly on timeout; the assertion that follows is
		// what fails if the condition never came true.
		for (int i = 0; i < 6000 && !done(); i++)
		{
			Host.Run(1);
		}
	}

	// An empty board in a running round; the bear holds a new fruit.
	void ClearBoard()
	{
		StartRound();
		// Destroying the fruit empties the board, and the 1.5 s wait gives the bear time to take a
		// new ball.
		Fruit.destroy();
		Wait(1.5f);
	}

	// Fruit of one colour in level coordinates (row r on grid row r+4; column c on grid 2c+1 or 2c).
	void Put(int colour, int row, params int[] cols)
	{
		foreach (int col in cols)
		{
			// Colour 9 passes "9" as the second argument and every other colour passes "1".
			Fruit.createObstacleFruit(colour, colour == 9 ? "9" : "1", row, col);
		}
	}

	// Coconuts zigzagging up a level column; up to row 6 (grid row 10) they hold what touches them.
	void Support(int from, int to, int col = 4)
	{
		for (int row = from; row <= to; row++)
		{
			Put(8, row, col);
		}
	}

	void Throw(string name, float x = 0f)
	{
		// Grapes pass "1" and every other ball passes "powerBall"; the ball is created below the
		// board at y = -1.5.
		Fruit.createBallFruit(name, name == "Grapes.png" ? "1" : "powerBall", new Vector3(0, -1.5f, -1));
		// The aim is scaled to length 0.4 whatever x is: x = -0.3 gives (-0.3, 0.4) / 0.5 × 0.4 =
		// (-0.24, 0.32), and x = 0 throws straight up.
		Fruit.dragBallFruitDown(new Vector3(x, 0.4f, 0).normalized * 0.4f);
	}

	// Three grapes clear and 28 fruit of six kinds fall: 150 + 28 x 50 + 6 x 200 = 2750.
	void Drop()
	{
		// Two grapes in row 0 plus the thrown grapes make the three that clear.
		Put(4, 0, 1, 2);
		Put(1, 0, 0, 3, 4);
		for (int row = 1; row <= 5; row++)
		{
			for (int col = 0; col <= 4; col++)
			{
				// The colour index moves by one per row and per column, so row 1, column 0 takes
				// index 1, which is colour 2.
				Put(new[] { 1, 2, 3, 5, 6, 7 }[(row + col) % 6], row, col);
			}
		}
		Throw("Grapes.png");
		Wait(2.5f);
	}

	static void Release(int x, int y)
	{
		// The press and the release each get their own frame, so the game sees a full tap.
		Engine.SetPointer(x, y);
		Engine.SetMouseButton(true);
		Host.Run(1);
		Engine.SetMouseButton(false);
		Host.Run(1);
	}

	void ToGameOver()
	{
		// The extra 2.5 s lets the game over screen finish appearing before any of its labels are
		// read.
		Until(() => Screen() == "GameOverPopUp");
		Wait(2.5f);
	}

	// A round at this level ends with a full XP bar; game over and level up are skipped.
	void SkipLevelUp(int level)
	{
		// The preferences are written before StartRound so that the round reads this level and a
		// full XP bar.
		PlayerPrefs.SetInt("levelUp", level);
		PlayerPrefs.SetFloat("Xp", 1f);
		StartRound();
		ToGameOver();
		// Both skip buttons get 2 s so each transition can finish before the next click.
		Click("GameOverSkipBtn");
		Wait(2);
		Click("levelUpSkipBtn");
		Wait(2);
	}

	[Fact]
	public void PlayStartsARoundWithThemeLevelPowerUpFruitAndTimer()
	{
		OpenSecondMenu();
		Click("PumpkinBtn");
		Click("btnPlaySecond");
		Wait(3);
		Assert.Equal("GamePlayBtnHandler", Screen());
		int theme = Gui._iRandBg + 1;
		Assert.Equal(theme.ToString(), GameObject.Find("Plane2dBack").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Same(Gui._audio[theme], Gui._objBackGroundSound.GetComponent<AudioSource>().clip);
		// The expected holder count is the number of "<fruit" tags in the level file that is
		// currently loaded: splitting on the tag gives one piece more than the number of tags.
		string level = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "levels", PlayerPrefs.GetInt("Level") + ".xml"));
		Assert.Equal(level.Split("<fruit").Length - 1, Holders().Length);
		// Picking the pumpkin button adds exactly one pumpkin holder to the board.
		Assert.Single(Holders(), h => h.name == "pumpkin.png");
		LinkedSpriteManager.Sprite held = Fruit._spriteManager.GetComponent<LinkedSpriteManager>().Sprites.Single();
		Assert.Same(Fruit.getBallFruit(), held.client);
		// The timer reads 89 at the start and counts down one per second of play.
		Assert.Equal("89", Text("TimeText"));
		Wait(1);
		Assert.Equal("88", Text("TimeText"));
	}

	[Theory]
	[InlineData(0, "leftFrame1")]
	[InlineData(1, "leftFrame1")]
	[InlineData(2, "leftFrame2")]
	[InlineData(3, "leftFrame3")]
	public void BackgroundThemeSetsTextureMusicAndBorders(int theme, string border)
	{
		Transform area = Gui._gamePlay.transform.FindChild("PlayArea");
		area.GetComponent<scaleGameObject>().ChangeBG(theme);
		Assert.Equal((theme + 1).ToString(), area.FindChild("Plane2dBack").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Same(Gui._audio[theme + 1], Gui._objBackGroundSound.GetComponent<AudioSource>().clip);
		Assert.Equal(border, area.FindChild("leftBoarder").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void LevelKeepsOnlyColumnsBetweenMinAndMax()
	{
		string fruit = "<fruit color=\"{0}\" id=\"1\" row=\"0\" col=\"{1}\"/>\n";
		string xml = "<level>\n" + string.Concat(new[] { (4, 0), (6, 1), (2, 3), (3, 4) }.Select(f => string.Format(fruit, f.Item1, f.Item2))) + "</level>";
		// The same level is repeated fifteen times so that whichever level index the round loads,
		// it gets this layout.
		Gui._xmlHandler.xmlDefinition = Enumerable.Repeat(new TextAsset(xml), 15).ToArray();
		Gui._xmlHandler._iminCol = 1;
		Gui._xmlHandler._imaxCol = 3;
		StartRound();
		// With columns 1 to 3 kept, only (6, 1) and (2, 3) survive; the fruit in columns 0 and 4
		// are dropped.
		Assert.Equal(new[] { "Apple.png", "Mango.png" }, Holders().Select(h => h.name).OrderBy(n => n));
		// Level column 3 is grid column 2 × 3 + 1 = 7, and level row 0 is grid row 4.
		Assert.Equal("Mango.png", At(4, 7));
	}

	[Fact]
	public void EveryLevelHasAnEvenNumberOfRows()
	{
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "levels"), "*.xml"))
		{
			// Counts distinct row attribute values, not fruit, so gaps in numbering still count
			// every used row once.
			int rows = System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), "row=\"(\\d+)\"").Select(m => m.Groups[1].Value).Distinct().Count();
			Assert.True(rows % 2 == 0, Path.GetFileName(file) + " has " + rows + " rows, an odd count: in Arcade the next level's row 0 takes the odd grid columns and hangs on only below a last row on the even ones, which an even row count gives");
		}
	}

	[Fact]
	public void ReleaseAboveTheBearThrowsTheFruitNextToTheFruitItHits()
	{
		ClearBoard();
		// This first tap throws the ball the bear already holds; the wait brings up the next ball
		// before the tested throw.
		Release(320, 900);
		Wait(2);
		// A coconut at level row 0, column 2 gives the thrown ball something to hit.
		Put(8, 0, 2);
		GameObject ball = Fruit.getBallFruit();
		string name = ball.name;
		Engine.SetPointer(320, 900);
		Engine.SetMouseButton(true);
		Host.Run(1);
		// The aim indicator shows while the button is held down.
		Assert.True(Gui._animationHandler._indicator.activeSelf);
		Engine.SetMouseButton(false);
		Wait(0.2f);
		Assert.True(ball.GetComponent<Rigidbody>().velocity.y > 0);
		Wait(1);
		// Unity's == reports a destroyed object as null, so this checks that the thrown ball was
		// removed once it stuck.
		Assert.True(ball == null);
		Assert.Equal(name, At(3, 4));
	}

	[Theory]
	[InlineData(320, 900, "middle", "Throw")]
	[InlineData(100, 900, "Left", "Throw")]
	[InlineData(20, 472, "CornerLeft", "Throw")]
	[InlineData(540, 900, "right", "Throw")]
	[InlineData(620, 472, "CornerRight", "Throw")]
	[InlineData(620, 272, "Idle", "Idle")]
	public void PointerAngleSetsThePoseAndOnlyAnUpwardAimThrows(int x, int y, string pose, string afterRelease)
	{
		StartRound();
		Engine.SetPointer(x, y);
		Engine.SetMouseButton(true);
		Host.Run(1);
		Assert.Equal(pose, Bear());
		Engine.SetMouseButton(false);
		Host.Run(1);
		Assert.Equal(afterRelease, Bear());
	}

	[Fact]
	public void FruitBouncesOffTheSideWallAndLeavesAtTheTop()
	{
		ClearBoard();
		Throw("Grapes.png", -0.3f);
		GameObject ball = Fruit.getBallFruit();
		// The ball starts moving left, so a positive x velocity means it has come back off the
		// left wall.
		Until(() => ball.GetComponent<Rigidbody>() != null && ball.GetComponent<Rigidbody>().velocity.x > 0);
		Assert.True(ball.GetComponent<BallHandler>()._bCollidedWithWall);
		Wait(2);
		Assert.True(ball == null);
		Assert.NotNull(Fruit.getBallFruit());
		// On an empty board the ball has nothing to stick to and leaves, so no holder is added.
		Assert.Empty(Holders());
	}

	[Theory]
	[InlineData(6, 0, "Grapes.png")]
	[InlineData(4, 150, null)]
	[InlineData(9, 150, null)]
	public void ThreeAlikeOrHoneyClearAndTwoStay(int colour, int score, string left)
	{
		ClearBoard();
		Put(colour, 0, 1);
		Put(4, 0, 2);
		Throw("Grapes.png");
		Wait(2);
		Assert.Equal(score, Gui.getScore());
		Assert.Equal(left, At(4, 5));
		Assert.Equal(left, At(3, 4));
	}

	[Theory]
	[InlineData(6, 250)]
	[InlineData(2, 650)]
	public void UnsupportedFruitFallsAndEachKindScoresACombo(int colour, int score)
	{
		ClearBoard();
		// The seven coconuts at rows 0 to 6 stay and are the only holders left, which is why the
		// count is 7.
		Support(0, 6);
		Put(4, 0, 1, 2);
		Put(6, -1, 1);
		// The colour of this fruit decides whether the fallen fruit are one kind or two, which
		// changes the combo score.
		Put(colour, -2, 0);
		Throw("Grapes.png");
		Wait(3);
		Assert.Equal(score, Gui.getScore());
		Assert.Null(At(3, 2));
		Assert.Null(At(2, 1));
		Assert.Equal(7, Holders().Length);
	}

	[Fact]
	public void EmptiedBottomRowsSlideTheBoardDownAndArcadeAddsALevel()
	{
		ClearBoard();
		// The coconut column starts at row 1, so clearing row 0 leaves empty bottom rows for the
		// board to slide down into.
		Support(1, 9);
		Put(4, 0, 1, 2);
		Throw("Grapes.png");
		Wait(3);
		Assert.Equal("Cocanut.png", At(4, 8));
		Assert.Equal("Cocanut.png", At(12, 8));
		// A non-coconut holder at grid row 13 or above shows that Arcade has added the next
		// level's fruit.
		Assert.Contains(Holders(), h => Cell(h).Item1 >= 13 && h.name != "Cocanut.png");
	}

	// The ball touches a coconut on its edge side and the taken edge cell; it replaces the edge fruit.
	// Grapes thrown, then moved to a screen point once BallHandler.Start has centred them.
	void ThrowFrom(int x, int y)
	{
		Throw("Grapes.png");
		GameObject ball = Fruit.getBallFruit();
		// One frame lets BallHandler.Start run before the position is overwritten; moving the ball
		// earlier would be undone.
		Host.Run(1);
		// The screen point is turned into world space and pushed back 1.5 on z.
		ball.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0)) + new Vector3(0, 0, -1.5f);
		Wait(1);
	}

	[Theory]
	[InlineData(0, -1, 0, 80, 450, 3, 0)]
	[InlineData(1, 0, 4, 560, 570, 4, 9)]
	public void FruitThatHitsAnEdgeTakesTheTakenEdgeCell(int supportFrom, int row, int col, int x, int y, int gridRow, int gridCol)
	{
		ClearBoard();
		// Each case hangs one mango at the end of a coconut column, beside the grid edge, and
		// throws from a point next to it.
		Support(supportFrom, 6, col);
		Put(2, row, col);
		ThrowFrom(x, y);
		Assert.Equal("Grapes.png", At(gridRow, gridCol));
		Assert.NotNull(Fruit.getBallFruit());
	}

	// In the bottom row the grapes stick left of grapes; their cell and the one beside are taken, and no row is below.
	[Fact]
	public void FruitThatHitsTheBottomRowTakesTheTakenCell()
	{
		ClearBoard();
		// Three different fruit fill level row -4, which is grid row 0, the bottom row.
		Put(2, -4, 0);
		Put(6, -4, 1);
		Put(4, -4, 2);
		ThrowFrom(330, 58);
		Assert.Equal("Grapes.png", At(0, 3));
	}

	// A ball that grazes a fruit in its row sticks beside it where a fruit hangs diagonally above.
	[Fact]
	public void GrazingBallSticksUnderAFruitAbove()
	{
		ClearBoard();
		Put(6, 0, 2);
		Put(8, 1, 4);
		ThrowFrom(424, 400);
		Assert.Equal("Grapes.png", At(4, 7));
	}

	[Fact]
	public void BoardAtTheTopOfItsRowsIsNotShiftedUpAndPlayGoesOn()
	{
		ClearBoard();
		// Coconuts from level row 0 to 22 put the board at the top of its rows.
		Support(0, 22, 2);
		Put(6, -4, 2);
		Throw("Grapes.png");
		Wait(1);
		Assert.Equal("Grapes.png", At(3, 4));
		Assert.Equal("Apple.png", At(0, 5));
		Assert.NotNull(Fruit.getBallFruit());
		// The shift flag stays off because the board does not move up.
		Assert.False(Gui._animationHandler._bSiftFruits);
	}

	[Fact]
	public void PumpkinClearsTheFruitAroundIt()
	{
		ClearBoard();
		Support(0, 6);
		Put(6, 0, 0, 1, 2, 3);
		Put(6, 1, 2);
		Throw("pumpkin.png");
		Wait(2);
		// The pumpkin and the apples next to it are removed, and the coconut column stays.
		Assert.DoesNotContain(Holders(), h => h.name == "Apple.png" || h.name == "pumpkin.png");
		Assert.Equal("Cocanut.png", At(4, 9));
	}

	[Fact]
	public void RowCutterClearsTheRowItHits()
	{
		ClearBoard();
		Support(0, 6);
		Put(6, 0, 0, 1, 2, 3);
		Put(6, 1, 3);
		Throw("RowCutter.png");
		Wait(2);
		// Nothing is left in grid row 4, the row the cutter hit; fruit in the row above stay.
		Assert.DoesNotContain(Holders(), h => Cell(h).Item1 == 4);
		Assert.Equal("Apple.png", At(5, 6));
		Assert.Equal("Cocanut.png", At(5, 8));
	}

	[Fact]
	public void SlicerClearsTheDiagonalsWithFlickeringSparks()
	{
		ClearBoard();
		Support(0, 6);
		Support(1, 6, 0);
		Put(6, 0, 2, 3);
		Put(6, 1, 2, 3);
		Put(6, 2, 1);
		Throw("slicer.png");
		Until(() => GameObject.Find("LineSpark(Clone)") != null);
		LineRenderer line = GameObject.Find("LineSpark(Clone)").GetComponent<LineRenderer>();
		bool shown = line.enabled;
		// Three frames are enough for the spark line to toggle its visibility.
		Host.Run(3);
		Assert.NotEqual(shown, line.enabled);
		Wait(2);
		// Only one apple is left apart from the coconuts, and it sits at (4, 7).
		Assert.Equal(new[] { "Apple.png" }, Holders().Where(h => h.name != "Cocanut.png").Select(h => h.name));
		Assert.Equal("Apple.png", At(4, 7));
	}

	[Fact]
	public void MulticolourTakesTheHitFruitsIdentity()
	{
		ClearBoard();
		Put(4, 0, 2);
		Throw("MultiColor.png");
		Wait(2);
		Assert.Equal("Grapes.png", At(3, 4));
	}

	[Fact]
	public void ClearedTimePowerAddsFifteenSeconds()
	{
		ClearBoard();
		Put(4, 0, 2);
		PlayerPrefs.SetInt("isGameLoadedFirstTime", 1);
		// Power "2" is added to the selection before generatePowerFruit, so the generated power
		// fruit is the time power.
		Fruit._arrPowerSelected.Add("2");
		Fruit.generatePowerFruit();
		Host.Run(1);
		Assert.Equal("timePower.png", At(4, 5));
		Put(4, 0, 1);
		int time = int.Parse(Text("TimeText"));
		Throw("Grapes.png");
		Wait(2);
		// The 2 s wait takes 2 off the timer, and clearing the time power adds 15.
		Assert.Equal(time - 2 + 15, int.Parse(Text("TimeText")));
	}

	[Fact]
	public void ClearingShowsComboScorePopUpsAndSparkles()
	{
		ClearBoard();
		Support(0, 6);
		Put(4, 0, 1, 2);
		Put(6, -1, 1);
		Put(2, -2, 0);
		Throw("Grapes.png");
		Until(() => GameObject.Find("pointHanging(Clone)") != null);
		GameObject hanging = GameObject.Find("pointHanging(Clone)");
		GameObject combo = GameObject.Find("Combo(Clone)");
		GameObject sparkle = GameObject.Find("sparkle(Clone)");
		// Two kinds of fruit fall, so the combo shows the x2 texture.
		Assert.Equal("x2", combo.GetComponent<GUITexture>().texture.name);
		float y = hanging.transform.position.y;
		Wait(0.2f);
		Assert.True(hanging.transform.position.y > y);
		// The hanging-point pop-up rises and fades in the same 0.2 s.
		Assert.True(hanging.GetComponent<Renderer>().material.color.a < 1);
		Until(() => GameObject.Find("point(Clone)") != null);
		GameObject point = GameObject.Find("point(Clone)");
		y = point.transform.position.y;
		Wait(0.2f);
		Assert.True(point.transform.position.y > y);
		Wait(1.5f);
		// Combo and sparkle objects are destroyed once the pop-ups finish, and the screen returns
		// to Settled.
		Assert.True(combo == null && sparkle == null);
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, Host.CurrentScreen().meState);
	}

	[Fact]
	public void TimeOutDancesShowsTimeOutThenGameOver()
	{
		// No fruit are cleared, so the round simply runs out of time.
		StartRound();
		Until(() => GameObject.Find("TimeOut(Clone)") != null);
		Assert.Equal("Fail", Bear());
		Assert.Equal("GamePlayBtnHandler", Screen());
		// The TimeOut label stays for about 3.5 s before the game over popup replaces it.
		Wait(3.5f);
		Assert.Equal("GameOverPopUp", Screen());
		Assert.True(GameObject.Find("TimeOut(Clone)") == null);
	}

	[Theory]
	[InlineData(0, "Fail", 0, 0, "")]
	[InlineData(2, "Fail", 10, 50, "")]
	[InlineData(5, "DanceMedium", 20, 100, "")]
	[InlineData(7, "DanceHigh", 30, 150, "1")]
	[InlineData(9, "DanceHigh", 40, 200, "1")]
	[InlineData(11, "Dance", 80, 300, "1 2")]
	public void RoundEndDanceRewardsAndAchievementsFollowTheScore(int drops, string dance, int xp, int coins, string achievements)
	{
		// A high score this large keeps the high-score dance out of these cases.
		PlayerPrefs.SetInt("HighScore", 1000000);
		ClearBoard();
		for (int i = 0; i < drops; i++)
		{
			Drop();
		}
		Until(() => GameObject.Find("TimeOut(Clone)") != null);
		Assert.Equal(dance, Bear());
		ToGameOver();
		Assert.Equal(xp.ToString(), Text("XpReward"));
		Assert.Equal(coins.ToString(), Text("MoneyReward"));
		Assert.Equal(500 + coins, PlayerPrefs.GetInt("moneyRemain"));
		// XP is stored as a fraction of a 200-point bar: 30 XP gives 0.15.
		Assert.Equal(xp / 200f, PlayerPrefs.GetFloat("Xp"));
		// Substring(17) drops "Send_Achievement " and keeps only the achievement number.
		string sent = string.Join(" ", NativePlatform.Log.Where(l => l == "Send_Achievement 1" || l == "Send_Achievement 2").Select(l => l.Substring(17)));
		Assert.Equal(achievements, sent);
	}

	[Fact]
	public void GameOverScoresUsesALifeSendsTheHighScoreAndSkipsToTheMenuAfterAnAd()
	{
		ClearBoard();
		Drop();
		Until(() => GameObject.Find("TimeOut(Clone)") != null);
		// A single Drop scores more than the stored high score, so the bear plays the high-score
		// dance.
		Assert.Equal("DanceHighScore", Bear());
		ToGameOver();
		Assert.Equal("2750", Text("Score"));
		Assert.NotNull(GameObject.Find("HighScoreTitle(Clone)"));
		Assert.Equal(2750, PlayerPrefs.GetInt("HighScore"));
		Assert.Contains("Send_Score 1_2750", NativePlatform.Log);
		// Finishing the round takes one life.
		Assert.Equal(4, PlayerPrefs.GetInt("lifeRemain"));
		Click("GameOverSkipBtn");
		Wait(1);
		Assert.Contains("Show_FullScreen_Ads 3", NativePlatform.Log);
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
		Assert.False(Gui._gamePlay.activeSelf);
	}

	// Help and back first: the game over screen comes back with the buttons answering.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FullXpBarIsCappedAndSkipLevelsUpWithRewards(bool viaHelp)
	{
		PlayerPrefs.SetFloat("Xp", 0.98f);
		ClearBoard();
		Drop();
		ToGameOver();
		// 0.98 plus the round's XP would pass 1, so the bar is capped at 1.
		Assert.Equal(1f, PlayerPrefs.GetFloat("Xp"));
		int coins = PlayerPrefs.GetInt("moneyRemain");
		if (viaHelp)
		{
			Click("HelpBtn");
			Wait(1);
			Click("BackBtn");
			// Going through help and back must bring the game over popup back with its buttons
			// still working.
			ToGameOver();
		}
		Click("GameOverSkipBtn");
		Wait(2);
		Assert.Equal("levelUpPopUp", Screen());
		Assert.Equal(coins + 50, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Equal(2, PlayerPrefs.GetInt("levelUp"));
		// After the level up, coins rise by 50, the level becomes 2, and XP restarts at 0.05.
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("Xp"));
		Assert.Equal("You Have Reached \n Level 2", Text("LevelUpText"));
	}

	[Theory]
	[InlineData(1, "MainMenuBtnHandlerSecond", null)]
	[InlineData(2, "NewPowerUpPopUp", "NewTimer")]
	[InlineData(4, "NewPowerUpPopUp", "NewMultiColor")]
	[InlineData(6, "NewPowerUpPopUp", "NewSlicer")]
	[InlineData(9, "NewPowerUpPopUp", "NewRowCutter")]
	public void LevelUpSkipShowsTheUnlockedPowerAtItsLevels(int level, string screen, string image)
	{
		SkipLevelUp(level);
		Assert.Equal(screen, Screen());
		if (image != null)
		{
			Assert.Equal(image, GameObject.Find("NewPowerUp").GetComponent<GUITexture>().texture.name);
		}
	}

	[Theory]
	[InlineData("levelUpSkipBtn", "MainMenuBtnHandlerSecond")]
	[InlineData("HelpBtn", "helpPopUp")]
	public void NewPowerUpPopUpButtons(string button, string screen)
	{
		SkipLevelUp(2);
		// The log is cleared so that only an ad from this click can satisfy the check.
		NativePlatform.Log.Clear();
		Click(button);
		Wait(1);
		Assert.Equal(screen, Screen());
		Assert.Equal(button == "levelUpSkipBtn", NativePlatform.Log.Contains("Show_FullScreen_Ads 3"));
	}
}
