/*
 * Runs the popup that announces a power-up unlocked on level-up. At Start it shows the money, XP
 * bar and level from PlayerPrefs, and picks the power-up image for the current level. Skip
 * requests a full-screen ad and loads the main menu. After the exit animation, the skip callback
 * sends the game back to the main menu through GuiHandler. Help records this popup's name and
 * opens help.
 */
using UnityEngine;

public class NewPowerUpHandler : GUIItemsManager
{

	public delegate void callBackDelegate();


	public NewPowerUpHandler.callBackDelegate callBack;
	public GameObject _moneyRemain = null;
	public GameObject _lifeRemain = null;
	public GameObject _lifeBar = null;
	public GameObject _levelUp = null;

	private GameObject lifeBar;
	private GuiHandler mGuiHandler = null;
	private int miXpRewards, miMoneyRewards;
	/// <summary>
	/// The XP bar is started from this value.
	/// </summary>
	private float mfXp;
	public Texture2D[] PowerUpImages = new Texture2D[5];

	// Use this for initialization
	void Start ()
	{
		Init();
		mGuiHandler = _screenManager.gameObject.GetComponent<GuiHandler> ();
		if (this._moneyRemain != null) {
			GameObject objMoneyRemain = (GameObject)Instantiate (this._moneyRemain);
			_screenManager.AddPersistantObject (objMoneyRemain);
			int moneyRemain = PlayerPrefs.GetInt ("moneyRemain");
			string moneyRemainStr = "" + moneyRemain;
			objMoneyRemain.GetComponent<GUIText>().text = moneyRemainStr; 
		}
		
		if (this._lifeBar != null) {
			lifeBar = (GameObject)Instantiate (this._lifeBar);
			// Unlike the honey popup, the bar is started from mfXp rather than the "Xp" pref.
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin (mfXp);
		}
		
		if (this._levelUp != null) {
			GameObject tempLevelUp = (GameObject)Instantiate (this._levelUp);
			_screenManager.AddPersistantObject (tempLevelUp);
			int levelRemain = PlayerPrefs.GetInt ("levelUp");
			string levelRemainStr = "" + levelRemain;
			tempLevelUp.GetComponent<GUIText>().text = levelRemainStr; 
		}
		
		// Only levels 3, 5, 7 and 10 change the image, to entries 1 to 4. Any other level keeps
		// the texture already on "NewPowerUp", and entry 0 is never chosen here.
		switch (PlayerPrefs.GetInt ("levelUp")) {
			case 3:
				transform.FindChild ("NewPowerUp").GetComponent<GUITexture>().texture = PowerUpImages[1];
				break;
			case 5:
				transform.FindChild ("NewPowerUp").GetComponent<GUITexture>().texture = PowerUpImages[2];
				break;
			case 7:
				transform.FindChild ("NewPowerUp").GetComponent<GUITexture>().texture = PowerUpImages[3];
				break;
			case 10 :
				transform.FindChild ("NewPowerUp").GetComponent<GUITexture>().texture = PowerUpImages[4];
				break;
		}
	}
	
	
	public override void OnSelectedEvent (GUIItem item)
	{
		// Presses are ignored unless the manager is in the Settled state.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			if (item.name == "levelUpShareBtn") {
				if(this.lifeBar)
				{
					Destroy(this.lifeBar);
					this.lifeBar = null;
				}
				// Share only destroys the bar and queues a callback that logs a message. It loads
				// no screen.
				callBack = new NewPowerUpHandler.callBackDelegate (this.onLevelUpShareBtnClicked);
			} else if (item.name == "levelUpSkipBtn") {
				if(this.lifeBar)
				{
					Destroy(this.lifeBar);
					this.lifeBar = null;
				}
				callBack = new NewPowerUpHandler.callBackDelegate (this.onSkipBtnClicked);
				
				Debug.Log("show full screen ads");
				// The full-screen ad request has no callback, so its result is not acted on here.
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3", null);
				
				_screenManager.RemoveAllPersistantGameObjects ();
				_screenManager.LoadScreen ("MainMenuBtnHandlerSecond");	
			} else if (item.name == "HelpBtn") {
				if(this.lifeBar)
				{
					Destroy(this.lifeBar);
					this.lifeBar = null;
				}
				PlayerPrefs.SetString("GuiScreen","NewPowerUpPopUp");
				_screenManager.RemoveAllPersistantGameObjects ();
				_screenManager.LoadScreen ("helpPopUp");
			} else if (item.name == "MusicBtnMenu") {
				mGuiHandler.onMusicBtnClicked ();
			}
		}
	}


	
	public override void OnExitAnimationCompleted ()
	{
		// The queued callback runs once when the exit animation finishes, then is cleared.
		if (callBack != null) {
			callBack ();
			callBack = null;
		}
	}
	
	public override void OnEntryAnimationCompleted ()
	{
	}

	void onLevelUpShareBtnClicked ()
	{
		Debug.Log ("shareBtn");
	}

	void onSkipBtnClicked ()
	{
		// Returns the game to the main menu: this re-enables the gameplay components, clears the
		// fruits and swaps the screens.
		mGuiHandler.onGamePlayHomeBtnClicked ();
	}
}
