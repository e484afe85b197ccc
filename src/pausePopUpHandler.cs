using UnityEngine;

/// <summary>
/// The pause pop-up (PausePopUpForest, PausePopUpIce and PausePopUpRock share it): resume,
/// restart or go home. The back key resumes.
/// </summary>
public class pausePopUpHandler : GUIItemsManager
{
	private GuiHandler mGuiHandler;
	private bool deviceback;

	void Start()
	{
		Init();
		mGuiHandler = _screenManager.GetComponent<GuiHandler>();
	}

	public override void OnEntryAnimationCompleted()
	{
		deviceback = true;
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "ResumeBtn")
			{
				onResumeBtnClicked();
			}
			else if(item.name == "RestartBtn")
			{
				// The round starts again from 90 s, as from the menu's play button.
				PlayerPrefs.SetFloat("Time", 90);
				PlayerPrefs.SetInt("TimeAppear", 90);
				mGuiHandler.onGamePlayRestartBtnClicked();
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("GamePlayBtnHandler");
			}
			else if(item.name == "HomeBtn")
			{
				mGuiHandler.onGamePlayHomeBtnClicked();
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("MainMenuBtnHandlerSecond");
			}
		}
	}

	/// <summary>
	/// The game screen reads back the time the pause button saved.
	/// </summary>
	private void onResumeBtnClicked()
	{
		mGuiHandler.onGamePlayResumeBtnClicked();
		_screenManager.RemoveAllPersistantGameObjects();
		_screenManager.LoadScreen("GamePlayBtnHandler");
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape) && deviceback)
		{
			deviceback = false;
			onResumeBtnClicked();
		}
	}
}
