using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh from the example's scene, with empty saves, a seeded Random
/// and 60 frames a second.
/// </summary>
public abstract class GameTest
{
	protected readonly GuiHandler Gui;

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		NativePlatform.Reset();
		UnityEngine.Random.InitState(7);
		Gui = SceneBuilder.Build();
		Host.Run(2);
	}

	protected static void Wait(float seconds)
	{
		Host.Run((int)Math.Round(seconds / Host.FrameTime));
	}

	protected static void Click(string name)
	{
		Assert.True(Host.Click(name), "no visible item " + name);
	}

	protected static string Screen()
	{
		GUIItemsManager screen = Host.CurrentScreen();
		return screen == null ? null : screen.name.Replace("(Clone)", "");
	}

	protected static T Handler<T>() where T : GUIItemsManager
	{
		return (T)Host.CurrentScreen();
	}

	// First menu, Play, then the second menu settled.
	protected static void OpenSecondMenu()
	{
		Wait(1);
		Click("PlayBtn");
		Wait(1);
	}

	// From launch into a round whose board is built and whose bear holds its first fruit.
	protected static void StartRound()
	{
		OpenSecondMenu();
		Click("btnPlaySecond");
		Wait(3);
	}
}
