/*
 * Runs the popup that offers more honey. At Start it shows the life count, the XP bar and the
 * level, reading each from PlayerPrefs. Its buttons lead to the energy shop, the main menu or
 * help, or request a rewarded video with ID "4". GuiHandler's callback for that video adds a life
 * and calls UpdateLifeVaule to refresh the label. A deferred callback runs after the exit
 * animation, and the Escape key works only once the entry animation has finished.
 */
using UnityEngine;

public class HoneyPurchaseHandler : GUIItemsManager
{
	
	public delegate void callBackDelegate();


	public HoneyPurchaseHandler.callBackDelegate callBack;
	public GameObject _LifeRemain = null;
	public GameObject _lifeBar = null;
	public GameObject _levelUp = null;

	/// <summary>
	/// The instance of the XP bar. It is not registered as persistent, so every exit path destroys
	/// it by hand before loading another screen.
	/// </summary>
	private GameObject lifeBar;
	private GameObject mobjLifeRemain = null;
	private GameObject mobjAnyPurchase = null;
	private GuiHandler mGuiHandler = null;
	private int miXpRewards, miMoneyRewards;
	/// <summary>
	/// Set when the entry animation ends and cleared on use, so holding Escape across frames
	/// triggers only one exit.
	/// </summary>
	private bool deviceback = false;


	// Use this for initialization
	void Start ()
	{
		Init();
		// Reads the GuiHandler on the screen manager's object, to reach the music toggle and the
		// video ads.
		mGuiHandler = _screenManager.gameObject.GetComponent<GuiHandler> ();

		if (this._LifeRemain != null) {
			this.mobjLifeRemain = (GameObject)Instantiate (this._LifeRemain);
			_screenManager.AddPersistantObject (this.mobjLifeRemain);
			int lifeRemain = PlayerPrefs.GetInt ("lifeRemain");
			string lifeRemainStr = "" + lifeRemain;
			mobjLifeRemain.GetComponent<GUIText>().text = lifeRemainStr; 
		}
		
		if (this._lifeBar != null) {
			lifeBar = (GameObject)Instantiate (this._lifeBar);
			float xp = PlayerPrefs.GetFloat ("Xp");
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin (xp);
		}
		
		if (this._levelUp != null) {
			GameObject tempLevelUp = (GameObject)Instantiate (this._levelUp);
			_screenManager.AddPersistantObject (tempLevelUp);
			int levelRemain = PlayerPrefs.GetInt ("levelUp");
			string levelRemainStr = "" + levelRemain;
			tempLevelUp.GetComponent<GUIText>().text = levelRemainStr; 
		}
	}
	
	
	public override void OnSelectedEvent (GUIItem item)
	{
		// Presses are ignored unless the manager is in the Settled state.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if (item.name == "GoNowBtn") {
				if(this.lifeBar)
				{
					Destroy(this.lifeBar);
					this.lifeBar = null;
				}
				callBack = new HoneyPurchaseHandler.callBackDelegate (this.onGoNowBtnClicked);
				// Saves a screen name under "GuiScreen" before loading the next screen, and clears
				// the persistent labels created in Start.
				PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerSecond");
				_screenManager.RemoveAllPersistantGameObjects ();
				_screenManager.LoadScreen ("EnergyShop");	
			} else if (item.name == "levelUpSkipBtn") {
				if(this.lifeBar)
				{
					Destroy(this.lifeBar);
					this.lifeBar = null;
				}
				callBack = new HoneyPurchaseHandler.callBackDelegate (this.onSkipBtnClicked);
				PlayerPrefs.SetString("GuiScreen","WantHoneyPopUp");
				_screenManager.RemoveAllPersistantGameObjects ();
				_screenManager.LoadScreen ("MainMenuBtnHandlerSecond");	
			} else if (item.name == "HelpBtn") {
				if(this.lifeBar)
				{
					Destroy(this.lifeBar);
					this.lifeBar = null;
				}
				PlayerPrefs.SetString("GuiScreen","WantHoneyPopUp");
				_screenManager.RemoveAllPersistantGameObjects ();
				_screenManager.LoadScreen ("helpPopUp");
			} else if (item.name == "MusicBtnMenu") {
				mGuiHandler.onMusicBtnClicked ();
			}
			else if(item.name == "WatchVideo")
			{
				// ID "4" makes GuiHandler add one life and call UpdateLifeVaule on this popup, if
				// it still exists.
				mGuiHandler.ShowVideoAds("4");
			}
		}
	}
	
	/// <summary>
	/// Refreshes the life label from PlayerPrefs after a reward. The text object comes from Start
	/// and is present only if _LifeRemain was assigned.
	/// </summary>
	public void UpdateLifeVaule ()
	{
		if (this.mobjAnyPurchase) {
			this.mobjAnyPurchase.SetActive (false);
			PlayerPrefs.SetInt ("purchased", 1);
			mGuiHandler.removeAdds ();
		}
		int lifeRemain = PlayerPrefs.GetInt ("lifeRemain");
		Debug.Log (lifeRemain);
		string lifeRemainStr = "" + lifeRemain;
		mobjLifeRemain.GetComponent<GUIText>().text = lifeRemainStr;
	}
	
	public override void OnExitAnimationCompleted ()
	{
		// The callback runs once, then is cleared so that a later exit does not repeat it.
		if (callBack != null) {
			callBack ();
			callBack = null;
		}
	}
	
	public override void OnEntryAnimationCompleted ()
	{
		deviceback = true;
	}
	
	void Update ()
	{
		// The same exit as the skip button, triggered by the Escape key.
		if (Input.GetKey (KeyCode.Escape) && deviceback) {
			deviceback = false;
			if(this.lifeBar)
			{
				Destroy(this.lifeBar);
				this.lifeBar = null;
			}	
			callBack = new HoneyPurchaseHandler.callBackDelegate (this.onSkipBtnClicked);
			PlayerPrefs.SetString("GuiScreen","WantHoneyPopUp");
			_screenManager.RemoveAllPersistantGameObjects ();
			_screenManager.LoadScreen ("MainMenuBtnHandlerSecond");
		} 
	}

	void onGoNowBtnClicked ()
	{
		Debug.Log ("onGoNowBtnClicked");
	}

	void onSkipBtnClicked ()
	{
	}
}
