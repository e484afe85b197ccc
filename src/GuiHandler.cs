/*
 * Manages the main menu and gameplay screens, pause and restart, saved player progress in
 * PlayerPrefs, the life refill timer and the rewarded-video cycle. Start sets default values on
 * first launch. The pause and quit handlers save the wall-clock minute so that resuming can grant
 * lives. The menu popups call ShowVideoAds, and UpdateReceivedStatus pays the reward and counts
 * the view through VideoBtnClicked. Update tracks the 24-hour video window in the "VideoAdTime"
 * key and resets the view count when that window ends.
 */
#define DEBUG

using UnityEngine;
using System;

public class GuiHandler : MonoBehaviour
{

	public GameObject _mainMenu = null;
	public GameObject _gamePlay = null;
	public AnimationHandler _animationHandler;
	public FriutManager _friutManager;
	public XML_Csharp _xmlHandler;
	/// <summary>
	/// Set false by the pause button and true by the resume button.
	/// </summary>
	public bool _bGameResume;
	public GameObject _objBackGroundSound = null;
	public AudioClip[] _audio = new AudioClip[3];
	public AudioClip[] _audioEffect = new AudioClip[5];
	public mainMenuBtnHandlerSecond _mainMenuHandler;
	/// <summary>
	/// Life refill countdown as minutes and seconds. Start resets it to 5:00 on every launch, and
	/// setLifeTimer counts it down.
	/// </summary>
	public int	_minuteRemain , _secondRemain;
	/// <summary>
	/// Counts down in fractional seconds. setLifeTimer compares it with _secondRemain to detect
	/// when a whole second has passed.
	/// </summary>
	private float timeCheck;
	public int _iRandBg;
	private DateTime dtBonusTime;
	/// <summary>
	/// Remaining time of the current video window as "h:m:s", rebuilt every frame by Update.
	/// </summary>
	public string Timer;
	/// <summary>
	/// In-memory copy of the "AdPressCount" pref. It is compared against the limit of 15 video
	/// views.
	/// </summary>
	public int presscount;


	// Use this for initialization
	void Start ()
	{
		this._gamePlay.SetActive (false);

		// GetInt returns 0 for a missing key, so this branch runs only on the first launch of a
		// fresh install.
		int firstTime = PlayerPrefs.GetInt ("isFirstTimeLaunch");
		if (firstTime == 0) {
			PlayerPrefs.SetInt("sound",0);
			PlayerPrefs.SetInt ("isFirstTimeLaunch",1);
			PlayerPrefs.SetInt ("Level",1);
			PlayerPrefs.SetInt ("levelUp",1);
			PlayerPrefs.SetInt ("lifeRemain",5);
			PlayerPrefs.SetInt ("moneyRemain",500);
			PlayerPrefs.SetFloat ("Xp",0f);
			PlayerPrefs.SetInt ("HighScore",0);
			PlayerPrefs.SetInt ("purchased",0);

			// A stored year of 0 makes checkSystemOffTime return early until a pause or quit has
			// saved a real time.
			PlayerPrefs.SetInt("year",0);
			PlayerPrefs.SetInt("month",0);
			PlayerPrefs.SetInt("day",0);
			PlayerPrefs.SetInt("hour",0);
			PlayerPrefs.SetInt("min",0);

			PlayerPrefs.SetString("NextHoneyTime",DateTime.Now.AddMinutes(15).ToString());
			
			// Opens the first video window, which ends 24 hours from now. Update reopens the
			// window each time it expires.
			SetVideoAdTime(DateTime.Now.AddHours(24).ToString());
			
			PlayerPrefs.SetInt("AdPressCount",0);
		}
		
		
		
		// These keys are reset on every launch, not only the first, so the life timer always
		// restarts at 5:00.
		PlayerPrefs.SetInt ("MinuteRemainForLife",5);
		PlayerPrefs.SetInt ("SecondRemainForLife",00);
		PlayerPrefs.SetString ("playMode","Arcade");
		// "YES" makes the first Play press after launch skip _xmlHandler.Init.
		PlayerPrefs.SetString ("isGameStartedFirstTime","YES");

		this._minuteRemain = PlayerPrefs.GetInt ("MinuteRemainForLife");
		this._secondRemain = PlayerPrefs.GetInt ("SecondRemainForLife");
		this.timeCheck = this._secondRemain;	
		this.presscount = PlayerPrefs.GetInt("AdPressCount",0);
	}
	
	/// <summary>
	/// Grants lives after time away. If at least 30 minutes have passed since the saved pause or
	/// quit time, a player with fewer than 3 lives gets 3 more. A player with 3 or more keeps the
	/// same count, which is saved again.
	/// </summary>
	void checkSystemOffTime()
	{
		// Each field is parsed from a formatted string, so both times have minute precision and
		// the seconds are dropped.
		int year = int.Parse (DateTime.Now.ToString ("yyyy"));
		int month = int.Parse (DateTime.Now.ToString ("MM"));
		int day = int.Parse (DateTime.Now.ToString ("dd"));
		int hour = int.Parse (DateTime.Now.ToString ("HH"));
		int min = int.Parse (DateTime.Now.ToString ("mm"));
		
		int syear = PlayerPrefs.GetInt("year");
		int smonth = PlayerPrefs.GetInt("month");
		int sday = PlayerPrefs.GetInt("day");
		int shour = PlayerPrefs.GetInt("hour");
		int smin = PlayerPrefs.GetInt("min");
		
		if (syear <= 0) {
			return;
		}
		
		// Example: saved 10:15 and now 10:45 means 10:45 >= 10:45, so the reward applies. At 10:44
		// nothing changes.
		if (new DateTime (year, month, day, hour, min, 0) >= new DateTime (syear, smonth, sday, shour, smin, 0).AddMinutes (30)) {
			int currentLifeRemain = PlayerPrefs.GetInt ("lifeRemain");
			// With 2 lives the result is 5. With 3 or more no lives are added.
			if (currentLifeRemain < 3) {
				currentLifeRemain += 3;
			}
			PlayerPrefs.SetInt ("lifeRemain", currentLifeRemain);
			
			if (_mainMenuHandler) {
				this._mainMenuHandler._objLifeRemain.GetComponent<GUIText>().text = "" + currentLifeRemain;
			}
		}
	}
	
	void OnApplicationQuit ()
	{
		// Saves the quit time down to the minute, for checkSystemOffTime to compare against after
		// a later pause.
		int year = int.Parse (DateTime.Now.ToString ("yyyy"));
		int month = int.Parse (DateTime.Now.ToString ("MM"));
		int day = int.Parse (DateTime.Now.ToString ("dd"));
		int hour = int.Parse (DateTime.Now.ToString ("HH"));
		int min = int.Parse (DateTime.Now.ToString ("mm"));
		
		PlayerPrefs.SetInt ("year", year);
		PlayerPrefs.SetInt ("month", month);
		PlayerPrefs.SetInt ("day", day);
		PlayerPrefs.SetInt ("hour", hour);
		PlayerPrefs.SetInt ("min", min);
		
		
	}
	
	void OnApplicationPause (bool status)
	{
		// status is true when the app goes to the background: save the time. On false (returning),
		// check how long it was away.
		if (status == true) {
			int year = int.Parse (DateTime.Now.ToString ("yyyy"));
			int month = int.Parse (DateTime.Now.ToString ("MM"));
			int day = int.Parse (DateTime.Now.ToString ("dd"));
			int hour = int.Parse (DateTime.Now.ToString ("HH"));
			int min = int.Parse (DateTime.Now.ToString ("mm"));

			PlayerPrefs.SetInt ("year", year);
			PlayerPrefs.SetInt ("month", month);
			PlayerPrefs.SetInt ("day", day);
			PlayerPrefs.SetInt ("hour", hour);
			PlayerPrefs.SetInt ("min", min);
		} 
		else {
			checkSystemOffTime ();
		}
		
	}
	
	public void setPowerSelected (string power)
	{
		// Appends without checking for duplicates. The list is emptied only by the restart button.
		this._friutManager._arrPowerSelected.Add (power);
	}

	public void onMainMenuPlayBtnClicked ()
	{
		// Every Play press resets the round time to 90.
		PlayerPrefs.SetFloat ("Time", 90);
		PlayerPrefs.SetInt ("TimeAppear", 90);
		
	        if (this._mainMenu != null) {
			this._mainMenu.SetActive (false);
		}
		
		if (this._gamePlay != null)
		{
			
			this._gamePlay.SetActive (true);
		}
		string firstTime = PlayerPrefs.GetString ("isGameStartedFirstTime");

		// Only the first Play after launch skips Init and sets the flag to "NO". Every later Play
		// calls Init.
		if (firstTime == "NO") {
			this._xmlHandler.Init();								
		} else {
			PlayerPrefs.SetString ("isGameStartedFirstTime","NO");
		}
	}
	
	public void ChangeBg()
	{	
		this._animationHandler.enabled = true;
		this._friutManager.enabled = true;				
		// The int overload of Random.Range excludes its upper bound, so the background index is 0
		// to 3.
		this._iRandBg = UnityEngine.Random.Range(0,4);
		this._gamePlay.transform.FindChild("PlayArea").GetComponent<scaleGameObject>().ChangeBG(this._iRandBg);
	}
	
	public void onGamePlayPauseBtnClicked ()
	{
		this._bGameResume = false;
		// Disabling the components stops their Update calls, which freezes the gameplay until
		// resume or restart re-enables them.
		this._animationHandler.enabled = false;
		this._friutManager.enabled = false;
	}
	
	public void onGamePlayRestartBtnClicked ()
	{
		// Re-enables first, since a restart can come straight from the paused state. Then it
		// clears the fruits and the chosen powers and calls Init again.
		this._animationHandler.enabled = true;
		this._friutManager.enabled = true;
		this._friutManager.destroy();
		this._friutManager._arrPowerSelected.Clear ();
		this._xmlHandler.Init ();
	}
	
	public void onGamePlayResumeBtnClicked ()
	{
		this._animationHandler.enabled = true;
		this._friutManager.enabled = true;
		this._bGameResume = true;
	}
	
	public void onGamePlayHomeBtnClicked ()
	{
		// Re-enables the components so the next Play does not start frozen, then tears down the
		// round and swaps the screens back.
		this._animationHandler.enabled = true;
		this._friutManager.enabled = true;
		this._friutManager.destroy();
		
		
		if (this._gamePlay != null) {
			this._gamePlay.SetActive (false);
		}
		
		if (this._mainMenu != null) {
			this._mainMenu.SetActive (true);
		}
	}
	
	public void setDanceAnimation ()
	{
		this._animationHandler.setDanceAnimation ();
	}
	
	public int getScore ()
	{
		return this._friutManager.getScore ();
	}
	
	public void onMusicBtnClicked ()
	{
		// A "sound" value of 0 means music is on, which is the first-launch default. Each press
		// flips the value and stops or plays the background source to match.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			PlayerPrefs.SetInt ("sound", 1);
			this._objBackGroundSound.transform.GetComponent<AudioSource>().Stop();

		} else {
			PlayerPrefs.SetInt ("sound", 0);	
			this._objBackGroundSound.transform.GetComponent<AudioSource>().Play();				
		}
	}

	/// <summary>
	/// Counts the life refill timer down once per whole second. After second 0 it wraps to 59 of
	/// the previous minute, so 4:00 becomes 3:59. When 0:00 is reached it resets to 5:00 and adds
	/// one life, up to 5. After each step it pushes the time to _mainMenuHandler.
	/// </summary>
	void setLifeTimer ()
	{
		this.timeCheck -= Time.deltaTime;
		// Example: with _secondRemain 30, the timer steps once timeCheck has dropped to 29.0 or
		// below.
		if((this._secondRemain-this.timeCheck)>=1)
		{
			if ((this._secondRemain) == 0) {
				// Sets 60 so that the decrement below yields 59 of the previous minute.
				this._secondRemain = 60;
				this.timeCheck = this._secondRemain;
				
				if (this._minuteRemain == 0) {
					this._secondRemain = 00;
					this.timeCheck = this._secondRemain;
					this._minuteRemain = 05;
					PlayerPrefs.SetInt ("MinuteRemainForLife", 5);
					PlayerPrefs.SetInt ("SecondRemainForLife", 00);
								
					int life = PlayerPrefs.GetInt ("lifeRemain");
					// Lives are capped at 5 here. The other reward paths add lives without this
					// cap.
					if (life < 5) {
						life++;
						PlayerPrefs.SetInt ("lifeRemain", life);
					}
					
					if(this._mainMenuHandler)
					{			
						this._mainMenuHandler.setLifeTimer (5, 00);
						this._mainMenuHandler._objLifeRemain.GetComponent<GUIText>().text = "" + life;
					}
					return;
				} else {
					--this._minuteRemain;
				}
			}
			--this._secondRemain;
			if(this._mainMenuHandler)
			{			
				this._mainMenuHandler.setLifeTimer (this._minuteRemain, this._secondRemain);
			}
			
			
			
		}
	}
	
	public void onGameOver ()
	{
		this._friutManager.destroy();
	}
	
	public void setAchiveMent (string achievement)
	{
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Send_Achievement, achievement, null);
	}
	
	public void removeAdds ()
	{
	}

	void Update()
	{
		// Does nothing until a video window time has been saved.
		if (PlayerPrefs.HasKey ("VideoAdTime")) {
			if ((DateTime.Now <= DateTime.Parse (GetVideoAdTime ())) ) {
				DateTime adTimeEnd = System.DateTime.Parse (GetVideoAdTime ());
				// Now minus the end time is negative inside the window, so each component is
				// negated. For example, 2h 5m 3s left gives "2:5:3", with no zero-padding.
				Timer = (-DateTime.Now.Subtract (adTimeEnd).Hours) + ":" + (-DateTime.Now.Subtract (adTimeEnd).Minutes) + ":"
					+ (-DateTime.Now.Subtract (adTimeEnd).Seconds);
			} else if (DateTime.Now > DateTime.Parse (GetVideoAdTime ()))  {
				// send notification message
				ExternalInterfaceHandler.Instance.SendNotification (1, 12L * 60 * 60, "Honey is waiting for you !!", "Get back and claim!!", new Color32 (255, 68, 68, 255), true, false, true, string.Empty, NotificationExecuteMode.Inexact);
				// When the window has passed, it sends a notification (second argument 12*60*60 =
				// 43200), resets the view count, opens a new 24-hour window and re-enables the
				// video button if it is in the scene.
				this.presscount = 0;
				PlayerPrefs.SetInt ("AdPressCount", 0);
				this.dtBonusTime = DateTime.Now.AddHours (24); 
				SetVideoAdTime (dtBonusTime.ToString ());
				if (GameObject.FindGameObjectWithTag ("VideoBtn") != null) {
					GameObject.FindGameObjectWithTag ("VideoBtn").GetComponent<GUIItemButton>().setDisabled (false);
				}
			}
		}
		
	}


	private string GetVideoAdTime(){
		return PlayerPrefs.GetString("VideoAdTime");
	}

	private void SetVideoAdTime(string time){
		PlayerPrefs.SetString("VideoAdTime",time);
	}
	
	public void ShowVideoAds (string requestId)
	{
		// The requestId comes back to UpdateReceivedStatus unchanged, and that callback uses it to
		// choose the reward.
		ExternalInterfaceHandler.Instance.SendRequest (
			eEXTERNAL_REQ_TYPE.Show_Video_Ads,
		                                       requestId,
			new ExternalInterfaceHandler.ReceivedCallBack (UpdateReceivedStatus));
	}
	
	//#############################################################
	#region Callback
	//#############################################################
	private void UpdateReceivedStatus (eEXTERNAL_REQ_TYPE requestType, string requestedID, string result)
	{
		// Only the result "true" pays out. IDs "1" and "3" add 200 money, and "2" and "4" add one
		// life.
		if (result == "true") {
			switch (requestType) {
			case eEXTERNAL_REQ_TYPE.Show_Video_Ads:
				switch (requestedID) {
				case "1":
					// The view is counted even when the popup below is no longer in the scene. In
					// that case the reward is not added.
					this.VideoBtnClicked (	);
					if(GameObject.Find("CashShop(Clone)")!=null)
					{
						PlayerPrefs.SetInt ("moneyRemain", PlayerPrefs.GetInt ("moneyRemain")+200);
						GameObject.Find("CashShop(Clone)").GetComponent<FruitCashShopHandler>().UpdateCashRemain();
					}
					break;
				case "2":
					this.VideoBtnClicked ();
					if(GameObject.Find("EnergyShop(Clone)")!=null)
					{
						PlayerPrefs.SetInt ("lifeRemain", PlayerPrefs.GetInt ("lifeRemain")+1);
						GameObject.Find("EnergyShop(Clone)").GetComponent<energyShopHandler>().UpdateLifeVaule();
					}
					break;
				case "3":
					this.VideoBtnClicked(  	);
					if(GameObject.Find("WantCashPopUp(Clone)")!=null)
					{
						PlayerPrefs.SetInt ("moneyRemain", PlayerPrefs.GetInt ("moneyRemain")+200);
						GameObject.Find("WantCashPopUp(Clone)").GetComponent<WantToShowCashPurcahseHandler>().UpdateCashRemain();
					}
					break;
				case "4":
					this.VideoBtnClicked (  	);
					if(GameObject.Find("WantHoneyPopUp(Clone)")!=null)
					{
						PlayerPrefs.SetInt ("lifeRemain", PlayerPrefs.GetInt ("lifeRemain")+1);
						GameObject.Find("WantHoneyPopUp(Clone)").GetComponent<HoneyPurchaseHandler>().UpdateLifeVaule();
					}
					break;
				}
				break;
			}
		}
	}
	#endregion
	
	
	
	public void CheckPressCount(){
		// Disables the button once 15 views have been counted. Unlike VideoBtnClicked, it does not
		// first check that the button exists.
		if(presscount >= 15){
			GameObject.FindGameObjectWithTag ("VideoBtn").GetComponent<GUIItemButton>().setDisabled(true);
		}
	}

	public void VideoBtnClicked(){

	    // Counts a view up to the limit of 15. The 15th view disables the button at once, and any
	    // later call only disables it again.
	    if(presscount >= 15){
			if (GameObject.FindGameObjectWithTag ("VideoBtn") != null) {
				GameObject.FindGameObjectWithTag ("VideoBtn").GetComponent<GUIItemButton>().setDisabled(true);
			}
				}else {
			presscount++;
			// Increments the saved pref separately from presscount. The two stay in step because
			// Start loads one from the other and Update resets both together.
			PlayerPrefs.SetInt("AdPressCount", PlayerPrefs.GetInt("AdPressCount")+1);
			if(presscount == 15 && GameObject.FindGameObjectWithTag ("VideoBtn") != null){
				GameObject.FindGameObjectWithTag ("VideoBtn").GetComponent<GUIItemButton>().setDisabled(true);
			}
			
		}
	}
}
