/*
 * Seeds the random generator, builds the scene and then drives the game from text commands read
 * from standard input, one line at a time, until input ends, the game asks to quit or "quit" is
 * typed. Each command becomes pointer, button or key changes in Engine followed by frames run
 * through Host, so the game sees the input on the next Step. Show prints a snapshot read from the
 * scene objects and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: builds the scene, runs frames at 60 a second and reads commands from standard input,
/// printing what a player would see.
/// </summary>
public static class Program
{
	/// <summary>
	/// Kept from SceneBuilder.Build so Show can reach the music source, the game-play object, the
	/// score and the bear.
	/// </summary>
	static GuiHandler mGui;

	public static void Main(string[] args)
	{
		// Invariant culture makes float.Parse accept "0.5" and makes ToString("0.00") print a dot,
		// whatever the machine's locale is.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Without "--seed N" each run differs; passing the same N repeats the same random
		// sequence.
		int seed = Environment.TickCount;
		// Stopping at i + 1 keeps args[i + 1] in range, so a trailing "--seed" with no value is
		// ignored; if the flag is given twice, the last one wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--seed")
			{
				seed = int.Parse(args[i + 1]);
			}
		}
		UnityEngine.Random.InitState(seed);
		Host.Verbose = true;
		mGui = SceneBuilder.Build();
		Console.WriteLine("Fruit bear: type 'help' for the commands.");
		// Two frames before the first command let the opening screen appear and be reported, since
		// Verbose is already set.
		Host.Run(2);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with '#' are skipped, so a script fed on standard
			// input can carry its own notes.
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			// The line is non-empty after Trim, so Split yields at least one word for words[0].
			if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
			{
				break;
			}
		}
		Console.WriteLine("bye");
	}

	static bool Command(string[] words)
	{
		switch (words[0])
		{
			case "help":
				Console.WriteLine("wait SECONDS | click NAME | pointer X Y | press | release | key Escape | away MINUTES | show | quit");
				Console.WriteLine("(pointer is in screen pixels, 640 x 1136, origin bottom-left; the bear stands near 320 150)");
				break;
			case "wait":
				// Seconds become whole frames: "wait 1.5" is 1.5 / (1/60) = 90 frames, and "wait
				// 0.01" rounds 0.6 up to 1 frame.
				Host.Run((int)Math.Round(float.Parse(words[1]) / Host.FrameTime));
				break;
			case "click":
				if (!Host.Click(words[1]))
				{
					Console.WriteLine("no visible item named " + words[1]);
				}
				break;
			case "pointer":
				Engine.SetPointer(float.Parse(words[1]), float.Parse(words[2]));
				Host.Run(1);
				break;
			case "press":
				Engine.SetMouseButton(true);
				Host.Run(1);
				break;
			case "release":
				Engine.SetMouseButton(false);
				Host.Run(1);
				break;
			case "key":
				// The name must match a KeyCode member exactly, e.g. "Escape".
				Host.Key(Enum.Parse<KeyCode>(words[1]));
				break;
			case "away":
				Host.Away(int.Parse(words[1]));
				break;
			case "show":
				Show();
				break;
			case "quit":
				Application.Quit();
				// Returning false is what ends the read loop in Main.
				return false;
			default:
				Console.WriteLine("unknown command; type 'help'");
				break;
		}
		return true;
	}

	static void Show()
	{
		GUIItemsManager screen = Host.CurrentScreen();
		Console.WriteLine("screen: " + (screen == null ? "none" : screen.name + " (" + screen.meState + ")"));
		List<GameObject> shown = Engine.SceneObjects.Where(o => o.activeInHierarchy).ToList();
		Console.WriteLine("texts: " + string.Join("  ", shown.Select(o => o.GetComponent<GUIText>()).Where(t => t != null && t.enabled && t.text != "").Select(t => t.name.Replace("(Clone)", "") + "=" + t.text.Replace("\n", " "))));
		Console.WriteLine("buttons: " + string.Join(" ", shown.Select(o => o.GetComponent<GUIItem>()).Where(b => b != null && b.GetComponent<GUITexture>().enabled).Select(b => b.name.Replace("(Clone)", ""))));
		Console.WriteLine("lives " + PlayerPrefs.GetInt("lifeRemain") + "  coins " + PlayerPrefs.GetInt("moneyRemain") + "  level " + PlayerPrefs.GetInt("levelUp")
			+ "  xp " + PlayerPrefs.GetFloat("Xp").ToString("0.00") + "  high score " + PlayerPrefs.GetInt("HighScore")
			+ "  music " + (mGui._objBackGroundSound.GetComponent<AudioSource>().isPlaying ? "on" : "off"));
		// Round details exist only while the game-play object is shown.
		if (mGui._gamePlay.activeSelf)
		{
			Console.WriteLine("round: score " + mGui.getScore() + "  bear " + mGui._animationHandler._bearObj.GetComponent<Animation>().clip.name);
			ShowBoard();
			LinkedSpriteManager sprites = mGui._friutManager._spriteManager.GetComponent<LinkedSpriteManager>();
			Console.WriteLine("bear holds: " + string.Join(" ", sprites.Sprites.Select(s => s.frameName)));
		}
		Console.WriteLine("platform: " + string.Join("; ", NativePlatform.Log));
	}

	// The board as the player sees it, top row first: one letter a fruit, grid cells 64 x 116 px.
	static void ShowBoard()
	{
		Camera cam = Camera.main;
		float tileWidth = SceneBuilder.ScreenWidth / 10f;
		float tileHeight = 1.8181818f * tileWidth;
		char[,] cells = new char[10, 10];
		int above = 0;
		// Only fruit holders carry a SpringJoint in the built scene, so this selects the board
		// cells. With tiles 64 by about 116.4 px, a holder at screen (200, 300) lands in column 3,
		// row 2.
		foreach (GameObject holder in Engine.SceneObjects.Where(o => o.activeInHierarchy && o.GetComponent<SpringJoint>() != null))
		{
			Vector3 p = cam.WorldToScreenPoint(holder.transform.position);
			int col = (int)(p.x / tileWidth);
			int row = (int)(p.y / tileHeight);
			// Rows from 10 up are counted but not drawn; cells left or right of the grid or below
			// it are dropped. A later holder in the same cell overwrites an earlier one.
			if (row >= 10)
			{
				above++;
			}
			else if (row >= 0 && col >= 0 && col < 10)
			{
				cells[row, col] = Initial(holder.name);
			}
		}
		Console.WriteLine("board (" + above + " more waiting above):");
		for (int row = 9; row >= 0; row--)
		{
			string line = "  ";
			for (int col = 0; col < 10; col++)
			{
				// A cell never written still holds '\0' and prints as '.'.
				line += cells[row, col] == '\0' ? '.' : cells[row, col];
			}
			Console.WriteLine(line);
		}
	}

	/// <summary>
	/// The listed names get fixed characters; any other name shows its own first character.
	/// </summary>
	static char Initial(string name)
	{
		switch (name)
		{
			case "WoodApple.png": return 'W';
			case "timePower.png": return 't';
			case "MultiColor.png": return '*';
			case "pumpkin.png": return 'P';
			case "RowCutter.png": return 'R';
			case "slicer.png": return 'S';
			default: return name[0];
		}
	}
}
