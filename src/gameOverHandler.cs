/*
 * Shows the game-over screen. It takes the score from GuiHandler, turns it into tiered XP and
 * money rewards, and saves them to PlayerPrefs along with one life spent. It then shows the score,
 * rewards, balance, level, XP bar and a high-score or plain title. When the player returns from
 * the energy shop, cash shop or help screen, Start runs again but rewards are not granted a second
 * time. Update drives a short reward animation: every 0.15 s miObjCount rises and RewardsAnimation
 * spawns effect pairs, refreshing the top bar at count 5. For players who have not purchased, the
 * buttons stay locked through mbstart until one second after that refresh. Leaving through Skip or
 * Escape opens the level-up popup when XP is full and the main menu otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class gameOverHandler : GUIItemsManager {
	public delegate void callBackDelegate();
	public callBackDelegate callBack;

	public GameObject _score ;
	public GameObject _xpReward ;
	public GameObject _moneyReward ;
	public GameObject _moneyRemain ;
	public GameObject _lifeBar ;
	public GameObject _levelUp ;
	public GameObject _scoreTitle ;
	public GameObject _highScoreTitle ;
	public GameObject _moneyRewardAnimation ;
	public GameObject _xpRewardAnimation ;
	
	private GameObject lifeBar;
	private GameObject mobjMoneyRemain ;		
	/// <summary>
	/// Holds every spawned reward effect so destroyObject can remove them all. Five money/XP pairs
	/// make ten objects at most.
	/// </summary>
	private List<GameObject> mobjArr = new List<GameObject>();
	/// <summary>
	/// Animation step counter. Counts 1 to 5 spawn effect pairs, and 6 or more stops Update from
	/// advancing it.
	/// </summary>
	private int miObjCount = 1;
	
	private GuiHandler mGuiHandler ;
	private int miXpRewards ;
	private int miMoneyRewards ;
	private float mfXp ;
	private float mfTime ;
	private int iScore ;
	
	public Texture2D[] shareBtn ;
	public Texture2D[] skipBtn ; 
	/// <summary>
	/// Set true at once in Start, but set false again below for players who have not purchased.
	/// While false, every button press is ignored.
	/// </summary>
	private bool mbstart = false;
	private bool deviceback = false;

	private void Start() 
	{
		Init();
		mGuiHandler = _screenManager.GetComponent<GuiHandler>() ;
		mbstart = true;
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
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(xp) ;
		}
		
		if(_score != null)
		{
			GameObject obj = (GameObject)Instantiate(_score);
			_screenManager.AddPersistantObject(obj) ;
			
			
			// Rewards are worked out before the labels below are created, because those labels
			// show miXpRewards and miMoneyRewards.
			iScore = mGuiHandler.getScore();
			setRewards(iScore);
			string s = string.Empty + iScore ;
			obj.GetComponent<GUIText>().text = s ;		
		}
			
		if(_xpReward != null)
		{
			GameObject obj = (GameObject)Instantiate(_xpReward);
			_screenManager.AddPersistantObject(obj) ;
			string s = string.Empty + miXpRewards ;
			obj.GetComponent<GUIText>().text = s ;
		}
		
		if(_moneyReward != null)
		{
			GameObject obj = (GameObject)Instantiate(_moneyReward);
			_screenManager.AddPersistantObject(obj) ;
			string s = string.Empty + miMoneyRewards ;
			obj.GetComponent<GUIText>().text = s ;
		}
		
		if(_levelUp != null)
		{
			GameObject obj = (GameObject)Instantiate(_levelUp);
			_screenManager.AddPersistantObject(obj) ;
			int level = PlayerPrefs.GetInt("levelUp") ;
			string s = string.Empty + level ;
			obj.GetComponent<GUIText>().text = s ;
		}
		
		int highScore = PlayerPrefs.GetInt("HighScore") ;
		// On a return from a shop, HighScore already holds this score, so the plain title is
		// shown. The request id is "1_" followed by the score, for example "1_12000".
		if(iScore > highScore )
		{
			GameObject obj = (GameObject)Instantiate(_highScoreTitle);
			_screenManager.AddPersistantObject(obj) ;
			PlayerPrefs.SetInt("HighScore" , iScore) ;
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score , "1_" + iScore , null);
			
		}else
		{
			GameObject obj = (GameObject)Instantiate(_scoreTitle);
			_screenManager.AddPersistantObject(obj) ;
		}
		
		if(PlayerPrefs.GetInt("purchased") != 1)
		{
			mbstart = false;
			
			// Non-purchasers start with the first texture of each pair. setallBtnActive swaps in
			// the second texture when it unlocks the buttons.
			gameObject.transform.Find("GameOverShareBtn").GetComponent<GUITexture>().texture = shareBtn[0];
			gameObject.transform.Find("GameOverSkipBtn").GetComponent<GUITexture>().texture = skipBtn[0];
			
			gameObject.transform.Find("GameOverShareBtn").GetComponent<GUIItemButton>()._texNormalState = shareBtn[0];
			gameObject.transform.Find("GameOverSkipBtn").GetComponent<GUIItemButton>()._texNormalState = skipBtn[0];
		}
		
		
		// Step 1 spawns the first effect pair at once. Update carries on with steps 2 to 5.
		RewardsAnimation(miObjCount);
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads , string.Empty , null);
		 
	}

	/// <summary>
	/// Maps the score to tier rewards. For example, 12000 gives 20 XP and 100 money, and 25000 or
	/// more gives 80 and 300. A negative score matches no branch and keeps the field defaults of 0.
	/// </summary>
	private void setRewards(int score)
	{
		if(score == 0)
		{
			miXpRewards = 0;
			miMoneyRewards = 0;
		}else if(score > 0 && score <10000)
		{
			miXpRewards = 10 ;
			miMoneyRewards = 50 ;
		}else if(score >= 10000 && score <15000)
		{
			miXpRewards = 20 ;
			miMoneyRewards = 100 ;
		}else if(score >= 15000 && score <20000)
		{
			miXpRewards = 30 ;
			miMoneyRewards = 150 ;
		}else if(score >= 20000 && score <25000)
		{
			miXpRewards = 40 ;
			miMoneyRewards = 200 ;
		}else if(score >= 25000)
		{
			miXpRewards = 80 ;
			miMoneyRewards = 300 ;
		}
		
		string previousScreen = PlayerPrefs.GetString("GuiScreen");
		// These are the screens that send the player back here. Returning early keeps mfXp at the
		// saved value, so Skip still routes correctly, and no reward or life is applied twice.
		if(previousScreen == "EnergyShop" || previousScreen == "CashShop" || previousScreen == "helpPopUp")
		{
			mfXp = PlayerPrefs.GetFloat("Xp") ;
			return;	
		}
		
		// XP is stored as a fraction of 200 and capped at 1.0. For example, saved 0.95 plus 20/200
		// gives 1.05, which is saved as 1.0, and Skip then opens the level-up popup.
		mfXp = miXpRewards/200f ;
		mfXp = mfXp +  PlayerPrefs.GetFloat("Xp") ;
		if(mfXp>= 1.0f)
		{
			mfXp = 1.0f ;
		}
		PlayerPrefs.SetFloat("Xp" , mfXp) ;
		
		int moneyrem = miMoneyRewards + PlayerPrefs.GetInt("moneyRemain") ;
		PlayerPrefs.SetInt("moneyRemain" , moneyrem) ;
		
		int lifeRemain = PlayerPrefs.GetInt("lifeRemain") ;
		// Each counted game costs one life. The value is not checked against zero.
		PlayerPrefs.SetInt("lifeRemain" , lifeRemain - 1);
	}
	
	/// <summary>
	/// Runs after UpdateTopBar, so the buttons unlock about one second after the animation's last
	/// step.
	/// </summary>
	IEnumerator setallBtnActive(float time)
	{
		yield return new WaitForSeconds(time);
		gameObject.transform.Find("GameOverShareBtn").GetComponent<GUITexture>().texture = shareBtn[1];
		gameObject.transform.Find("GameOverSkipBtn").GetComponent<GUITexture>().texture = skipBtn[1];
		
		gameObject.transform.Find("GameOverShareBtn").GetComponent<GUIItemButton>()._texNormalState = shareBtn[1];
		gameObject.transform.Find("GameOverSkipBtn").GetComponent<GUIItemButton>()._texNormalState = skipBtn[1];
		
		mbstart = true;
	}
	
	/// <summary>
	/// Needs both lifeBar and mobjMoneyRemain to exist, so _lifeBar and _moneyRemain must be
	/// assigned.
	/// </summary>
	private void UpdateTopBar()
	{
		float xp = PlayerPrefs.GetFloat("Xp") ;
		lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(xp) ;
		
		int moneyRemain = PlayerPrefs.GetInt("moneyRemain") ;
		string s = string.Empty + moneyRemain ;
		mobjMoneyRemain.GetComponent<GUIText>().text = s ;
		
		if(PlayerPrefs.GetInt("purchased") != 1)
		{
			StartCoroutine(setallBtnActive(1f));
		}
		
		mGuiHandler.onGameOver() ;
	}
	
	/// <summary>
	/// On a return from a shop or help screen no effects are spawned, but step 5 still refreshes
	/// the top bar.
	/// </summary>
	private void RewardsAnimation(int objCount)
	{
		string previousScreen = PlayerPrefs.GetString("GuiScreen");
		if(previousScreen == "EnergyShop" || previousScreen == "CashShop" || previousScreen == "helpPopUp")
		{
			if(objCount == 5)
			{
				UpdateTopBar();
			}
			return;	
		}
		// Steps below 5 only spawn effects. Step 5 spawns the last pair and then refreshes the bar
		// and money label. Step 6 matches neither branch.
		if(objCount < 5)
		{
			GameObject objMoney = (GameObject)Instantiate(_moneyRewardAnimation) ;
			GameObject objXp = (GameObject)Instantiate(_xpRewardAnimation) ;
			mobjArr.Add(objMoney);
			mobjArr.Add(objXp);
			
		}else if(objCount == 5)
		{
			GameObject objMoney = (GameObject)Instantiate(_moneyRewardAnimation) ;
			GameObject objXp = (GameObject)Instantiate(_xpRewardAnimation) ;
			mobjArr.Add(objMoney);
			mobjArr.Add(objXp);
			UpdateTopBar();
		}
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "GameOverShareBtn" && mbstart == true)
			{
				onGameOverShareBtnClicked();
			}else if(item.name == "GameOverSkipBtn" && mbstart == true)
			{
				destroyObject();
				PlayerPrefs.SetString("GuiScreen","GameOverPopUp");
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
							
				// mfXp can reach exactly 1.0 here because of the cap in setRewards.
				if(mfXp >= 1.0f)
				{
					_screenManager.RemoveAllPersistantGameObjects();
					_screenManager.LoadScreen("levelUpPopUp") ;
				}else
				{
					// onSkipBtnClicked runs from OnExitAnimationCompleted after this screen's exit
					// animation.
					callBack = onSkipBtnClicked;
					Debug.Log("show full screen ads");
					ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads , "3" , null) ;
					
					_screenManager.RemoveAllPersistantGameObjects();
					_screenManager.LoadScreen("MainMenuBtnHandlerSecond");
				}
			}else if(item.name == "HooneyPlusBtn" && mbstart == true)
			{
				// Also stops the reward animation, so effects or the top-bar refresh cannot run
				// after the screen has changed.
				destroyObject();
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				PlayerPrefs.SetString("GuiScreen","GameOverPopUp");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("EnergyShop");	
			}else if(item.name == "DollarPlusBtn" && mbstart == true)
			{
				destroyObject();
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				PlayerPrefs.SetString("GuiScreen","GameOverPopUp");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("CashShop");	
			}else if(item.name == "HelpBtn" && mbstart == true)
			{
				destroyObject();
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				PlayerPrefs.SetString("GuiScreen","GameOverPopUp");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("helpPopUp");	
			}else if(item.name == "MusicBtnMenu" && mbstart == true)
			{
				mGuiHandler.onMusicBtnClicked();
			}
		}
	}
	
	
	public override void OnExitAnimationCompleted ()
	{
		if(callBack != null)
		{
			callBack();
			callBack = null;
		}
	}

	public override void OnEntryAnimationCompleted ()
	{	
		deviceback = true;
	}
	
	private void onGameOverShareBtnClicked()
	{
		string shareText = "share,"+iScore.ToString();
	}
	
	private void onSkipBtnClicked()
	{
		mGuiHandler.onGamePlayHomeBtnClicked();
		
	}
	private void destroyObject()
	{
		// The reward animation ends with its effects.
		miObjCount = 6;
		// Spawned effects are not persistent objects, so they are destroyed here individually.
		for(int i = 0 ; i < mobjArr.Count ; i ++)
		{
			Destroy(mobjArr[i]) ;
		}
		
		mobjArr.Clear() ;
	}
	
	void Update()
	{
		// Follows the Skip route without the full-screen ad request. Unlike the energy shop,
		// deviceback is not cleared, so holding the key repeats this every frame.
		if(Input.GetKey(KeyCode.Escape) && deviceback == true)
		{
			destroyObject();
			PlayerPrefs.SetString("GuiScreen","GameOverPopUp");
			if(lifeBar)
			{
				Destroy(lifeBar);
				lifeBar = null;	
			}
			if(mfXp >= 1.0f)
			{
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("levelUpPopUp") ;
			}else
			{
				callBack = onSkipBtnClicked;
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("MainMenuBtnHandlerSecond");
			}
		}
		
		if(miObjCount < 6)
		{
			// With about 60 frames per second, each step takes roughly nine frames. Step 5, and
			// with it the top-bar refresh, comes about 0.6 s after Start.
			mfTime = mfTime + Time.smoothDeltaTime ;
			if(mfTime >= 0.15f)
			{
				mfTime = 0f;
				miObjCount = miObjCount + 1;
				RewardsAnimation(miObjCount);
			}
		}
		
		
		
	}
}
