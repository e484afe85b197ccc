/*
 * Shows the saved money balance, XP bar and level from PlayerPrefs on a popup and sends button
 * presses to other screens. Start creates each prefab that is assigned. The money and level labels
 * are registered as persistent with the screen manager, but the XP bar is not, so every branch
 * that leaves the screen destroys it by hand. Presses act only in the Settled state. A callback
 * stored on a press runs once when the exit animation finishes.
 */
using UnityEngine;

public class WantToShowCashPurcahseHandler : GUIItemsManager {
	public delegate void callBackDelegate();
	public callBackDelegate callBack;

	public GameObject _moneyRemain ;
	public GameObject _lifeBar ;
	public GameObject _levelUp ;
	
	private GameObject lifeBar;
	private GameObject mobjMoneyRemain ;	
	private GameObject mobjAnyPurchase ;
	
	private GuiHandler mGuiHandler ;
	private int miXpRewards ;
	private int miMoneyRewards ;
	private float mfXp ;
	
	private void Start() 
	{
		Init();
		// The GuiHandler sits on the screen manager's object and serves the music toggle and video
		// ads below.
		mGuiHandler = _screenManager.GetComponent<GuiHandler>() ;
		if(_moneyRemain != null)
		{
			mobjMoneyRemain = (GameObject)Instantiate(_moneyRemain) ;
			_screenManager.AddPersistantObject(mobjMoneyRemain) ;
			int moneyRemain = PlayerPrefs.GetInt("moneyRemain") ;
			string s = string.Empty + moneyRemain ;
			mobjMoneyRemain.GetComponent<GUIText>().text = s ;
		}
		
		if(_lifeBar != null)
		{
			lifeBar = (GameObject)Instantiate(_lifeBar);
			
			float xp = PlayerPrefs.GetFloat("Xp") ;
			// The bar starts from the saved Xp fraction, which the game-over screen caps at 1.0.
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(xp) ;
		}
		
		if(_levelUp != null)
		{
			GameObject obj = (GameObject)Instantiate(_levelUp);
			_screenManager.AddPersistantObject(obj) ;
			int level = PlayerPrefs.GetInt("levelUp") ;
			string s = string.Empty + level ;
			obj.GetComponent<GUIText>().text = s ;
		}
	}
	
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "GoNowBtn")
			{
				// The XP bar is not persistent, so it must be destroyed here or
				// RemoveAllPersistantGameObjects would leave it on screen.
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				callBack = onGoNowBtnClicked;
				
				// GuiScreen names the screen to return to. The energy shop's Back button loads
				// whatever name it holds.
				PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerSecond");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("CashShop");
			}else if(item.name == "levelUpSkipBtn")
			{
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				callBack = onSkipBtnClicked;
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("MainMenuBtnHandlerSecond");
			}else if(item.name == "HelpBtn")
			{
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				PlayerPrefs.SetString("GuiScreen" , "WantCashPopUp");
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("helpPopUp");
			}else if(item.name == "MusicBtnMenu")
			{
				mGuiHandler.onMusicBtnClicked();
			}else if(item.name == "WatchVideo")
			{
				mGuiHandler.ShowVideoAds("3");
			}
		}
	}
	
	/// <summary>
	/// Needs _moneyRemain to have been assigned, because the label object exists only if Start
	/// created it.
	/// </summary>
	public void UpdateCashRemain()
	{
		
		if(mobjAnyPurchase)
		{
			mobjAnyPurchase.SetActive(false) ;
			PlayerPrefs.SetInt("purchased" , 1) ;
			mGuiHandler.removeAdds();
		}
		
		Debug.Log ("UpdateCashRemain");
		int moneyRemain = PlayerPrefs.GetInt("moneyRemain") ;
		string s = string.Empty + moneyRemain ;
		mobjMoneyRemain.GetComponent<GUIText>().text = s ;

		
	}
	public override void OnExitAnimationCompleted ()
	{
		// Clearing after the call makes each stored callback run only once.
		if(callBack != null)
		{
			callBack();
			callBack = null;
		}
	}
	
	public override void OnEntryAnimationCompleted ()
	{
	}
	
	private void onGoNowBtnClicked()
	{
		Debug.Log ("onGoNowBtnClicked");
	}
	private void onSkipBtnClicked()
	{
		
	}
	
}
