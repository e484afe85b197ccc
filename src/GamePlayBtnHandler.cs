/*
 * Runs the in-game HUD: a pause button and a countdown. Start restores the exact remaining time
 * ("Time") and the shown whole-second count ("TimeAppear") from PlayerPrefs. It also hands this
 * handler to the fruit manager and the animation handler. Once _bGameStart is set, Update
 * subtracts frame time, steps the shown count down and ticks during the last ten seconds. At zero
 * it shows a time-out label, and a roughly 3.33-second CustomTimer loads the game-over popup.
 * Pausing saves both time values, so the next Start resumes from them.
 */
using UnityEngine;
public class GamePlayBtnHandler : GUIItemsManager 
{
	public delegate void callBackDelegate();
	public callBackDelegate callBack;
	
	public GameObject _pauseButton;   
	public GameObject _timeText;   
	public GameObject _timeOut;

	private GuiHandler mGuiHandler;
	
	GameObject timeShow;	
	GameObject pauseBtn;	
	/// <summary>
	/// The exact seconds left, as opposed to miTimeAppear, the whole-second count on screen. Update
	/// keeps the shown count no more than one second above this value.
	/// </summary>
	private float mfTimeRemain;
	private int miTimeAppear;

    /// <summary>
    /// The last count that played a tick, so each second ticks only once.
    /// </summary>
    private int miPreTimeAppear;
	public bool _bGameStart; // for second screen into play
	private bool mbTimeout;
	private bool deviceback;
    
	void Start () 
	{
        miPreTimeAppear = 0;
        mfTimeRemain = PlayerPrefs.GetFloat("Time");
        miTimeAppear = PlayerPrefs.GetInt("TimeAppear");	
        Init();
		
		
		mGuiHandler = ((CScreenManager)_screenManager).GetComponent<GuiHandler>();
       // When resuming from pause, the countdown runs straight away instead of waiting for
       // _bGameStart to be set elsewhere.
       if (mGuiHandler._bGameResume)
	   {
	   	   _bGameStart = true;
	   }
       mGuiHandler._friutManager.  _gamePlayBtnHandler  =   this;
	   mGuiHandler._animationHandler.  _gamePlayBtnHandler  =   this;

		
	   if(_pauseButton != null)
	   {
	   		pauseBtn = (GameObject)GameObject.Instantiate(_pauseButton);
			pauseBtn.GetComponent<GUIItemButton>()._CallBack = onPauseBtnClicked;
			_screenManager.AddPersistantObject(pauseBtn);
	   }
	   
	   if(_timeText != null)
	   {
	   		timeShow =  (GameObject)GameObject.Instantiate(_timeText);
			_screenManager.AddPersistantObject(timeShow);
	        string timeAppear = string.Empty + miTimeAppear;
	        timeShow.GetComponent<GUIText>().text = timeAppear;
	   }
	}
	
	/// <summary>
	/// The cast truncates the fraction: extraTime 2.7 adds 2.7 to the exact time but 2 to the shown
	/// count. The text refreshes only at the next decrement.
	/// </summary>
	public void addTime(float extraTime)
	{
		mfTimeRemain += extraTime;
		miTimeAppear += (int)extraTime;
	}
	
	/// <summary>
	/// Both time values are saved before leaving, so Start can resume from them. The background
	/// index picks the popup: 0 or 1 is forest, 2 is ice and 3 is rock. Any other value clears the
	/// persistent objects but loads no popup.
	/// </summary>
	private void onPauseBtnClicked()
	{
	    int background = mGuiHandler._iRandBg;
        PlayerPrefs.SetFloat("Time", mfTimeRemain);
        PlayerPrefs.SetInt("TimeAppear", miTimeAppear);
		mGuiHandler.onGamePlayPauseBtnClicked(); 	
	 	
	 	_screenManager.RemoveAllPersistantGameObjects();
	 	if(background == 0 || background == 1)
	 	{
	 		_screenManager.LoadScreen("PausePopUpForest");	
	 	}
	 	else if(background == 2)
	 	{
	 		_screenManager.LoadScreen("PausePopUpIce");	
	 	}
	 	else if(background == 3)
	 	{
	 		_screenManager.LoadScreen("PausePopUpRock");	
	 	}
       
    }
    
    /// <summary>
    /// Returns early above 11; a count of 11 or 0 matches no case. The clip at index 6 of
    /// _audioEffect plays only when the "sound" pref is 0, which is also its value when the key is
    /// missing.
    /// </summary>
    private void setTimeLeftSound()
    {
        if (miTimeAppear > 11)
            return;
        if (miPreTimeAppear != miTimeAppear)
        {
			switch(miTimeAppear)
			{
				case 10:
				case 9:
				case 8:
				case 7:
				case 6:
				case 5:
				case 4:
				case 3:
				case 2:
				case 1:
					miPreTimeAppear = miTimeAppear;
			        if (PlayerPrefs.GetInt("sound") == 0)
			        {
			            Camera.main.transform.GetComponent<AudioSource>().Stop();
			            Camera.main.transform.GetComponent<AudioSource>().clip = mGuiHandler._audioEffect[6];
			            Camera.main.transform.GetComponent<AudioSource>().Play();
			        }break;
				
			}
			
			
        }

     }
     public override void OnEntryAnimationCompleted() 
     {
        deviceback = true;
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
    }
    //show pause menu on device back
    void Update()
    {
        // GetKeyUp fires once per release, and deviceback is never set back to true on this
        // screen, so only the first Escape pauses.
        if(Input.GetKeyUp(KeyCode.Escape) && deviceback)
        {
            deviceback = false;
            onPauseBtnClicked();
        }
        setTimeLeftSound();
        if (_bGameStart && !mbTimeout)
        {
            mfTimeRemain = mfTimeRemain - Time.deltaTime;
            // Example: starting at 30 shown and 30.0 exact, the shown count drops to 29 once the
            // exact time falls below 29.0, because the difference then exceeds 1.
            if (miTimeAppear - mfTimeRemain > 1)
            {
                miTimeAppear--;
                string timeAppear = string.Empty + miTimeAppear;
                timeShow.GetComponent<GUIText>().text = timeAppear;

                if (miTimeAppear <= 0)
                {
                	// Setting mbTimeout stops any further countdown until OnGameOver clears it.
                	mbTimeout = true;
                    mGuiHandler.setDanceAnimation();
		            mGuiHandler.onGamePlayPauseBtnClicked(); 	
		                       
         			PlayerPrefs.SetString("GuiScreen", "GamePlayBtnHandler");
	    			
               		if(_timeOut != null)
					{
						GameObject timeoutText = (GameObject)GameObject.Instantiate(_timeOut);
						_screenManager.AddPersistantObject(timeoutText);
						// The time-out label stays up for this duration before OnGameOver loads
						// the game-over popup.
						GetComponent<CustomTimer>()._duration = 3.3333333f;
						GetComponent<CustomTimer>().Begin();
						
						GetComponent<CustomTimer>()._callBackFunction = OnGameOver;
					
						// The pause button is hidden so the player cannot pause during the
						// time-out sequence.
						if(pauseBtn)
							pauseBtn.SetActive(false);
					}
		           
                }
            }
        }
    }
	
	private void OnGameOver()
	{
		mbTimeout = false;
		_screenManager.RemoveAllPersistantGameObjects();
		_screenManager.LoadScreen("GameOverPopUp");
	}
	
	/// <summary>
	/// The pause button uses its own _CallBack, so selection events here take no action.
	/// </summary>
	public override void OnSelectedEvent(GUIItem item)
	{
		if( this.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			
		}
	}    
}
