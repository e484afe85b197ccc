using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads one screen at a time from its prefab, and owns the objects a screen instantiates beside
/// it (labels, bars, buttons) until the screen removes them.
/// </summary>
public class CScreenManager : MonoBehaviour
{
	// Matched on the prefab's name by LoadScreen.
	public GameObject[] _screens;

	private GameObject mobjCurrentScreen;
	private List<GameObject> mlistPersistantObjects = new List<GameObject>();

	void Start()
	{
		LoadScreen("MainMenuBtnHandlerFirst");
	}

	/// <summary>
	/// The current screen exits (its OnExitAnimationCompleted runs now), then the named screen is
	/// instantiated as "name(Clone)"; its handler's Start runs on a later frame.
	/// </summary>
	public void LoadScreen(string name)
	{
		if(mobjCurrentScreen != null)
		{
			mobjCurrentScreen.GetComponent<GUIItemsManager>().Exit();
			mobjCurrentScreen = null;
		}

		foreach(GameObject screen in _screens)
		{
			if(screen.name == name)
			{
				mobjCurrentScreen = (GameObject)Instantiate(screen);
				mobjCurrentScreen.GetComponent<GUIItemsManager>()._screenManager = this;
				return;
			}
		}
	}

	public void AddPersistantObject(GameObject obj)
	{
		mlistPersistantObjects.Add(obj);
	}

	public void RemoveAllPersistantGameObjects()
	{
		foreach(GameObject obj in mlistPersistantObjects)
		{
			Destroy(obj);
		}
		mlistPersistantObjects.Clear();
	}
}
