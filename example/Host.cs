using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part of the frame loop and input: what Unity and the phone would do around the game.
/// </summary>
public static class Host
{
	public const float FrameTime = 1f / 60f;
	// Set to print the screen changes and platform requests as they happen.
	public static bool Verbose;
	static int miPlatformLines;
	static string mstrScreen;

	public static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			Engine.Step(FrameTime);
			if (Verbose)
			{
				Report();
			}
		}
	}

	// Prints what changed: the screen shown and the requests the game sent to the phone.
	static void Report()
	{
		GUIItemsManager screen = CurrentScreen();
		string name = screen == null ? "none" : screen.name.Replace("(Clone)", "");
		if (name != mstrScreen)
		{
			mstrScreen = name;
			Console.WriteLine("[screen] " + name);
		}
		while (miPlatformLines < NativePlatform.Log.Count)
		{
			Console.WriteLine("[platform] " + NativePlatform.Log[miPlatformLines++]);
		}
	}

	public static GUIItemsManager CurrentScreen()
	{
		return Engine.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GUIItemsManager>()).LastOrDefault(m => m != null);
	}

	// The newest live object of that name, as placed or as instantiated ("name(Clone)").
	public static GameObject Find(string name)
	{
		return Engine.SceneObjects.LastOrDefault(o => Named(o, name));
	}

	static bool Named(GameObject obj, string name)
	{
		return (obj.name == name || obj.name == name + "(Clone)") && obj.activeInHierarchy;
	}

	// The pointer on the centre of the visible item of that name; false when there is none.
	public static bool Point(string name)
	{
		GUITexture item = Engine.SceneObjects.Where(o => Named(o, name)).Select(o => o.GetComponent<GUITexture>()).LastOrDefault(t => t != null && t.enabled);
		if (item == null)
		{
			return false;
		}
		Rect rect = item.GetScreenRect();
		Engine.SetPointer(rect.x + rect.width / 2, rect.y + rect.height / 2);
		return true;
	}

	// Pointer down and up on the centre of the visible item of that name; false when there is none.
	public static bool Click(string name)
	{
		if (!Point(name))
		{
			return false;
		}
		Engine.SetMouseButton(true);
		Run(1);
		Engine.SetMouseButton(false);
		Run(1);
		return true;
	}

	// A key pressed for one frame and released on the next.
	public static void Key(KeyCode key)
	{
		Engine.SetKey(key, true);
		Run(1);
		Engine.SetKey(key, false);
		Run(1);
	}

	// The phone is put away for a while: the clock moves on, so every time the game saved is
	// moved back by as much.
	public static void Away(int minutes)
	{
		Engine.PauseApplication(true);
		if (PlayerPrefs.GetInt("year") > 0)
		{
			DateTime saved = new DateTime(PlayerPrefs.GetInt("year"), PlayerPrefs.GetInt("month"), PlayerPrefs.GetInt("day"), PlayerPrefs.GetInt("hour"), PlayerPrefs.GetInt("min"), 0).AddMinutes(-minutes);
			PlayerPrefs.SetInt("year", saved.Year);
			PlayerPrefs.SetInt("month", saved.Month);
			PlayerPrefs.SetInt("day", saved.Day);
			PlayerPrefs.SetInt("hour", saved.Hour);
			PlayerPrefs.SetInt("min", saved.Minute);
		}
		foreach (string key in new string[] { "NextHoneyTime", "VideoAdTime" })
		{
			if (PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.SetString(key, DateTime.Parse(PlayerPrefs.GetString(key)).AddMinutes(-minutes).ToString());
			}
		}
		Engine.PauseApplication(false);
		Run(1);
	}
}
