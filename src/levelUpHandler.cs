/*
 * Runs the level-up reward screen. On Start, setRewards grants a fixed XP and money reward and
 * raises the stored level, unless the screen is being re-entered from a shop or the help popup;
 * then the on-screen texts show those values. A coroutine spawns reward animation objects and
 * finally refreshes the XP bar and money text from PlayerPrefs. Button events tear down the
 * animation and XP bar, record where the player came from under the "GuiScreen" key, and load the
 * next screen. For the skip button, a stored callback runs once the exit animation completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class levelUpHandler : GUIItemsManager
{
	/// <summary>
	/// Set only by the skip branch that shows ads; OnExitAnimationCompleted invokes it at most once
	/// and then clears it.
	/// </summary>
	public  callBackDelegate  callBack;
	public delegate void callBackDelegate();
	
	public GameObject _levelUpText;
	public GameObject _xpReward;
	public GameObject _moneyReward;
	public GameObject _moneyRemain;
	public GameObject _lifeRemain;
	
	public GameObject _lifeBar;
	
	public GameObject _levelUp;
	
	
	public GameObject _moneyRewardAnimation;
	public GameObject _xpRewardAnimation;
	/// <summary>
	/// Every animation object spawned by RewardsAnimation, kept so destroyObject can remove them
	/// even if the coroutine is stopped partway.
	/// </summary>
	private List<GameObject> mobjArr = new List<GameObject>();
	
	/// <summary>
	/// Created from _lifeBar but never registered with AddPersistantObject, so every exit path
	/// destroys it by hand.
	/// </summary>
	GameObject lifeBar;
	GameObject mobjMoneyRemain;
	
	GuiHandler mGuiHandler;
	
	int miXpRewards;
	int miMoneyRewards;
	float mfXp;
	// Use this for initialization
	void  Start ()
	{
		Init();
		mGuiHandler = _screenManager.GetComponent<GuiHandler>();
		if(_moneyRemain != null)
		{
				// UpdateTopBar later writes to this instance, so the money text must be created
				// here for the refresh to work.
				mobjMoneyRemain = (GameObject)Instantiate(_moneyRemain);
			
				_screenManager.AddPersistantObject(mobjMoneyRemain);
			int money = PlayerPrefs.GetInt("moneyRemain");
			string moneyStr = ""+money;				
				mobjMoneyRemain.GetComponent<GUIText>().text = moneyStr;
		}
		
		
		if(_lifeBar!= null)
		{
				lifeBar = Instantiate(_lifeBar) as GameObject;
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(mfXp);
		}
		
		if(_levelUpText != null)
		{
				GameObject levelUpText = (GameObject)Instantiate(_levelUpText);
			
				_screenManager.AddPersistantObject(levelUpText);
			
			// Must run before the XP and money reward texts below, because they display
			// miXpRewards and miMoneyRewards, which setRewards assigns.
			setRewards();
			
			// Read after setRewards, so on a normal entry it already includes the level just
			// gained.
			int level = PlayerPrefs.GetInt("levelUp");
						
			string levelUpStr = "You Have Reached \n Level "+level;
			
			
					levelUpText.GetComponent<GUIText>().text = levelUpStr;
		}
		if(_xpReward != null)
		{
				GameObject xpReward = (GameObject)Instantiate(_xpReward);
				_screenManager.AddPersistantObject(xpReward);
				
				string rewardStr = ""+miXpRewards;				
						xpReward.GetComponent<GUIText>().text = rewardStr;
		}
		if(_moneyReward != null)
		{
				GameObject moneyReward = (GameObject)Instantiate(_moneyReward);
			
				_screenManager.AddPersistantObject(moneyReward);
			
			string rewardStr = ""+miMoneyRewards;				
						moneyReward.GetComponent<GUIText>().text = rewardStr;
		}
		
		if(_levelUp != null)
		{
				GameObject levelUp = (GameObject)Instantiate(_levelUp);
			
				_screenManager.AddPersistantObject(levelUp);
			
				int level = PlayerPrefs.GetInt("levelUp");
			
				string levelStr = ""+level;				
						  				
						  
						levelUp.GetComponent<GUIText>().text = levelStr;
		}
		
		// Coming back from a shop or help screen must not replay the animation, only refresh the
		// top bar; setRewards skips the grant for the same screens.
		string screen = PlayerPrefs.GetString("GuiScreen");
		if(screen!="EnergyShop" && screen!="CashShop" && screen!="helpPopUp")
		{
			StartCoroutine("RewardsAnimation");
		}
		else
		{
			UpdateTopBar();
		}
	}
	
	void UpdateTopBar()
	{
		float xp = PlayerPrefs.GetFloat("Xp");
		lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(xp);
		int money = PlayerPrefs.GetInt("moneyRemain");
		string moneyStr = ""+money;				
				mobjMoneyRemain.GetComponent<GUIText>().text = moneyStr;
	}
	
	/// <summary>
	/// Spawns five money/XP animation pairs 0.15 s apart, about 0.75 s in total, then refreshes the
	/// top bar with the newly saved XP and money.
	/// </summary>
	IEnumerator RewardsAnimation ( )  {
		
		yield return new WaitForSeconds(0.15f);
		GameObject objMoney = (GameObject)Instantiate(_moneyRewardAnimation);
		GameObject objReward = (GameObject)Instantiate(_xpRewardAnimation);
		
		mobjArr.Add(objMoney);
		mobjArr.Add(objReward);
		
		yield return new WaitForSeconds(0.15f);
		GameObject objMoney1 = (GameObject)Instantiate(_moneyRewardAnimation);
		GameObject objReward1 = (GameObject)Instantiate(_xpRewardAnimation);
		
		mobjArr.Add(objMoney1);
		mobjArr.Add(objReward1);
		
		
		yield return new WaitForSeconds(0.15f);
		GameObject objMoney2 = (GameObject)Instantiate(_moneyRewardAnimation);
		GameObject objReward2 = (GameObject)Instantiate(_xpRewardAnimation);
		
		mobjArr.Add(objMoney2);
		mobjArr.Add(objReward2);
		
		yield return new WaitForSeconds(0.15f);
		GameObject objMoney3 = (GameObject)Instantiate(_moneyRewardAnimation);
		GameObject objReward3 = (GameObject)Instantiate(_xpRewardAnimation);
		
		mobjArr.Add(objMoney3);
		mobjArr.Add(objReward3);
		
		yield return new WaitForSeconds(0.15f);
		GameObject objMoney4 = (GameObject)Instantiate(_moneyRewardAnimation);
		GameObject objReward4 = (GameObject)Instantiate(_xpRewardAnimation);
		
		mobjArr.Add(objMoney4);
		mobjArr.Add(objReward4);
		UpdateTopBar();
	}
	
	/// <summary>
	/// Grants the level-up reward through PlayerPrefs. Example: with 120 money saved and level 4,
	/// it stores Xp = 10/200 = 0.05, moneyRemain = 170 and levelUp = 5. Xp is overwritten, not
	/// added to.
	/// </summary>
	void setRewards()
	{
		string screen = PlayerPrefs.GetString("GuiScreen");
		
		miXpRewards = 10;
		
		
		miMoneyRewards = 50;
		// The displayed reward amounts are set above this check, so shop or help re-entries still
		// show 10 and 50 but grant nothing again.
		if(screen=="EnergyShop" || screen=="CashShop" || screen=="helpPopUp")
			{return;}
		
		mfXp = miXpRewards/200f;		
		PlayerPrefs.SetFloat("Xp",mfXp);
		
		int currentMoney = PlayerPrefs.GetInt("moneyRemain");
		currentMoney = miMoneyRewards+currentMoney;
		
		PlayerPrefs.SetInt("moneyRemain",currentMoney);
		
		int level = PlayerPrefs.GetInt("levelUp");
		level = level+1;
		PlayerPrefs.SetInt("levelUp",level);
	}
	
	
	public override void  OnSelectedEvent ( GUIItem item  )
	{
		
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{		
			if(item.name=="levelUpShareBtn")
			{}
			else if(item.name=="levelUpSkipBtn")
			{
				// Clears any animation objects before leaving, including ones from a coroutine
				// that has not finished.
				destroyObject();
				
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				int level = PlayerPrefs.GetInt("levelUp");
				// These levels go to the power-up popup instead of the ad and main menu path.
				if(level==3 || level==5 || level==7 || level==10)
				{
					_screenManager.RemoveAllPersistantGameObjects();
					_screenManager.LoadScreen ( "NewPowerUpPopUp" );
				}
				else
				{
					// Runs after the exit animation, through OnExitAnimationCompleted, so the home
					// action follows the screen's departure.
					callBack = new levelUpHandler.callBackDelegate(onSkipBtnClicked);
					
					Debug.Log("show full screen ads");
					
					// Sends the full-screen ad request with the argument "3" and no callback.
					ExternalInterfaceHandler.Instance.SendRequest ( eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, "3",  null );
					_screenManager.RemoveAllPersistantGameObjects();
					_screenManager.LoadScreen ( "MainMenuBtnHandlerSecond" );
					
				}
			}
			else if(item.name=="HooneyPlusBtn")
			{
				destroyObject();
				
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				
				// Records this screen under "GuiScreen" as the one being left.
				PlayerPrefs.SetString("GuiScreen","levelUpPopUp");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen ( "EnergyShop" );
			}
			else if(item.name=="DollarPlusBtn")
			{
				
				destroyObject();
				
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				
				PlayerPrefs.SetString("GuiScreen","levelUpPopUp");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen ( "CashShop" );
			}
			else if(item.name=="HelpBtn")
			{
				
				destroyObject();
				
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				
				PlayerPrefs.SetString("GuiScreen","levelUpPopUp");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen ( "helpPopUp" );
			}
			else if(item.name=="MusicBtnMenu")
			{
				
				mGuiHandler.onMusicBtnClicked();
				
				
			}
		}	
				
	}

	/// <summary>
	/// Invoking and then nulling the callback keeps it from firing on a later exit animation.
	/// </summary>
	public override void  OnExitAnimationCompleted (  )
	{
		if ( callBack != null )
		{
			callBack();
			callBack = null;
		}
	}

	public override void  OnEntryAnimationCompleted (  )
	{
		
	}

	void onLevelUpShareBtnClicked ()
	{
		Debug.Log("shareBtn");
	}

	void onSkipBtnClicked ()
	{
		mGuiHandler.onGamePlayHomeBtnClicked();
	}
	
	/// <summary>
	/// Stops the reward animation and removes its objects, so a skip pressed before the coroutine
	/// finishes leaves none behind.
	/// </summary>
	void destroyObject()
	{
		StopCoroutine("RewardsAnimation");
		for(int i =0;i<mobjArr.Count;i++)
		{
			Destroy(mobjArr[i]);
		}
		
		
		mobjArr.Clear();
	}
}
