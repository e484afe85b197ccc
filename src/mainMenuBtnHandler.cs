/*
 * Runs the first main menu screen. Start builds the play button, the lives, level and XP bar
 * displays from PlayerPrefs. Play and the shop and help buttons destroy the XP bar, store
 * "MainMenuBtnHandlerFirst" under "GuiScreen" and load another screen.
 */
using UnityEngine;

public class mainMenuBtnHandler : GUIItemsManager
{
	public  callBackDelegate  callBack;
	public delegate void callBackDelegate();
	
	public GameObject _playButton;
	public GameObject _lifeRemain;
	
	public GameObject _lifeBar;
	
	public GameObject _levelUp;
	
	/// <summary>
	/// Not registered with AddPersistantObject, so each exit path destroys it by hand.
	/// </summary>
	GameObject lifeBar;
	
	
	
	GuiHandler mobjGuiHandler;
	// Use this for initialization
	void  Start ()
	{
	
		Init();
		
		if(_playButton != null)
		{
				GameObject playButton = (GameObject)Instantiate(_playButton);
			
				// The play button reports through its own click callback, not through
				// OnSelectedEvent.
				playButton.GetComponent<GUIItemButton>()._CallBack = new GUIItemButton.clickCallBack(onPlay);
				_screenManager.AddPersistantObject(playButton);
		}
		
		if(_lifeRemain != null)
		{
				GameObject lifeRemain = (GameObject)Instantiate(_lifeRemain);
			
				_screenManager.AddPersistantObject(lifeRemain);
			
				int lifeValue = PlayerPrefs.GetInt("lifeRemain");
			
				string life = ""+lifeValue;				
						  
						lifeRemain.GetComponent<GUIText>().text = life;
		}
		if(_levelUp != null)
		{
				GameObject levelUpText = (GameObject)Instantiate(_levelUp);
			
				_screenManager.AddPersistantObject(levelUpText);
			
				int level = PlayerPrefs.GetInt("levelUp");
			
				string levelStr = ""+level;				
						  				
						  
						levelUpText.GetComponent<GUIText>().text = levelStr;
		}
		
		if(_lifeBar!= null)
		{
				lifeBar = (GameObject)Instantiate(_lifeBar);
			// Shows the saved Xp value, such as the 0.05 that the level-up screen stores.
			float progress = PlayerPrefs.GetFloat("Xp");
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(progress);
		}
		
		
		
		mobjGuiHandler = _screenManager.GetComponent<GuiHandler>();
		
		
	}
	
	/// <summary>
	/// With any lives left this goes to the second main menu screen; with zero or fewer it opens
	/// the honey popup instead.
	/// </summary>
	void onPlay()
	{
		if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
		if(PlayerPrefs.GetInt("lifeRemain")>0)
				{
					// Both branches record this screen as the origin before the screen change.
					PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerFirst");
					
					_screenManager.RemoveAllPersistantGameObjects();
					_screenManager.LoadScreen ( "MainMenuBtnHandlerSecond" );
				}
				else
				{
					
					PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerFirst");
					
					_screenManager.RemoveAllPersistantGameObjects();
					_screenManager.LoadScreen ( "WantHoneyPopUp" );
				}	
	}
	void onTournamentLeft()
	{
	}
	
	void onTournamentRight()
	{
	}
	
	void onInviteBtn()
	{}
	
	void onHooneyPlus()
	{}
	
	void onDollarPlus()
	{}
	
	void onMusicBtn()
	{}
	
	void onExtractBtn()
	{}
	
	void onHelpBtn()
	{}
	
	public override void  OnSelectedEvent ( GUIItem item  )
	{
		
		// Clicks count only once the screen has reached the Settled state; others are ignored.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{		
			if(item.name=="HooneyPlusBtn")
			{
				
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				// Stored under "GuiScreen" so the shop knows which screen the player left.
				PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerFirst");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen ( "EnergyShop" );
			}
			else if(item.name=="DollarPlusBtn")
			{
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerFirst");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen ( "CashShop" );
			}
			else if(item.name=="HelpBtn")
			{
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;
					
				}
				PlayerPrefs.SetString("GuiScreen","MainMenuBtnHandlerFirst");
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen ( "helpPopUp" );
			}
			else if(item.name=="InviteBtn")
			{
				Debug.Log("inviteFriend");
			}
		}	
				
	}

	void OnHomeBtnClick ()
	{
		
	}
}
