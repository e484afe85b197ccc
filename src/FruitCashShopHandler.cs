/*
 * Runs the cash-shop screen. Start spawns persistent text objects showing the saved coin balance
 * and level from PlayerPrefs, a purchase indicator while "purchased" is not 1, and an XP progress
 * bar. Each shop button sends an in-app consumable request ("1" to "3") through
 * ExternalInterfaceHandler. The reply arrives in onShopBtnClicked, which adds coins to
 * "moneyRemain" and calls UpdateCashRemain to refresh the balance text. The back button and the
 * Escape key both reload the screen stored under "GuiScreen", but Escape only works after the
 * entry animation has finished and set deviceback.
 */
using UnityEngine;
using System.Collections.Generic;

using SimpleJSON;
public class FruitCashShopHandler : GUIItemsManager {
	public delegate void callBackDelegate();
	/// <summary>
	/// OnExitAnimationCompleted invokes this delegate at most once and then clears it.
	/// </summary>
	public callBackDelegate callBack;
	public GameObject _moneyRemain;
    public GameObject _lifeBar;
    public GameObject _levelUp;
    public GameObject  _anyPurchase;
   /// <summary>
   /// The life bar is not registered as a persistent object, so RemoveAllPersistantGameObjects
   /// would not clear it; every exit path destroys it by hand first.
   /// </summary>
   GameObject lifeBar;
   GameObject mobjMoneyRemain;
   GameObject mobjAnyPurchase;
   GuiHandler mGuiHandler;
   /// <summary>
   /// Stays false until OnEntryAnimationCompleted. Update clears it on the first Escape, so one
   /// press triggers only one screen load.
   /// </summary>
   private bool deviceback;
    static Dictionary<string, int> ck;
    static Dictionary<string, int> cl;
    void Start()
    {
        Init();
        // UpdateCashRemain and the video, ad and music buttons all go through this GuiHandler, so
        // it must be found before any of them run.
        mGuiHandler = ((CScreenManager)_screenManager).GetComponent<GuiHandler>();
        mGuiHandler.CheckPressCount();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a player with no saved purchase sees
        // the indicator.
        if (PlayerPrefs.GetInt("purchased") != 1)
        {
            mobjAnyPurchase = (GameObject)GameObject.Instantiate(_anyPurchase);
            _screenManager.AddPersistantObject(mobjAnyPurchase);
        }
        if(_moneyRemain != null)
        {
            mobjMoneyRemain = (GameObject)GameObject.Instantiate(_moneyRemain);
            _screenManager.AddPersistantObject(mobjMoneyRemain);
            //begin read from playerprefs
            int moneyRemain = PlayerPrefs.GetInt("moneyRemain");
            // Concatenating with an empty string turns the saved int into display text; a missing
            // key shows "0".
            string moneyRemaining = string.Empty + moneyRemain;
            mobjMoneyRemain.GetComponent<GUIText>().text = moneyRemaining;
        }
		if(_levelUp != null)
		{
            GameObject mobjLevelUp = (GameObject)GameObject.Instantiate(_levelUp);
            _screenManager.AddPersistantObject(mobjLevelUp);
            //begin read from playerprefs
            int levelUp = PlayerPrefs.GetInt("levelUp");
            string levelUpTxt = string.Empty + levelUp;
            mobjLevelUp.GetComponent<GUIText>().text = levelUpTxt;
		}
        if(_lifeBar != null)
        {
            lifeBar = (GameObject)GameObject.Instantiate(_lifeBar);
            float barProgress = PlayerPrefs.GetFloat("Xp");
            lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(barProgress);
        }
    }
	
	/// <summary>
	/// Fills ItemCost1 to ItemCost3 with stored price strings whose key has the index appended: i =
	/// 2 writes "honeyquest1002" into "ItemCost2". Objects that are not found are skipped.
	/// </summary>
	private void setLocalPrice()
	{
		for(int i = 1; i <= 3; i++)
		{
			if(GameObject.Find("ItemCost" + i) != null)
			{
				GameObject.Find("ItemCost" + i).GetComponent<GUIText>().text = PlayerPrefs.GetString("honeyquest100" + i);
			}
		}
	}

    /// <summary>
    /// mobjAnyPurchase exists only if Start created it for a player with no purchase.
    /// SetActive(false) does not destroy it, so later purchases on this screen run this block
    /// again. The balance update needs mobjMoneyRemain, which Start creates only when _moneyRemain
    /// is assigned.
    /// </summary>
    public void UpdateCashRemain()
    {
        if (mobjAnyPurchase)
        {
            mobjAnyPurchase.SetActive(false);
            PlayerPrefs.SetInt("purchased", 1);
            mGuiHandler.removeAdds();
        }
        int moneyRemain = PlayerPrefs.GetInt("moneyRemain");
        string moneyRemaining = string.Empty + moneyRemain;
        mobjMoneyRemain.GetComponent<GUIText>().text = moneyRemaining;
    }

    public override void OnSelectedEvent(GUIItem item)
   {
      // Clicks are ignored until the manager reaches the Settled state.
      if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
      { 			         
         if(item.name == "ShopBtnOne")
         {
             // The id "1" is matched in onShopBtnClicked, where a "true" reply adds 5000 coins.
             ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1", onShopBtnClicked);
         }
		 else if(item.name == "ShopBtnTwo")
		{
		    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2", onShopBtnClicked);
		}
		else if(item.name == "ShopBtnThree")
		{
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3", onShopBtnClicked);
		}
        else if (item.name == "BackBtn")
        {
            if (lifeBar)
            {
                Destroy(lifeBar);
                lifeBar = null;
            }
			// The previous screen must be read before "GuiScreen" is overwritten with "CashShop",
			// so the screen loaded next can come back here.
			string previousScreen = PlayerPrefs.GetString("GuiScreen");
			PlayerPrefs.SetString("GuiScreen", "CashShop");
            _screenManager.RemoveAllPersistantGameObjects();
            _screenManager.LoadScreen(previousScreen);
        }
        else if (item.name == "WatchVideoBtn")
        {
             mGuiHandler.ShowVideoAds("1");
        }
        else if (item.name == "HelpBtn")
        {
            if (lifeBar)
            {
                Destroy(lifeBar);
                lifeBar = null;
            }
            // Help leaves "GuiScreen" unchanged, so helpPopUp's back action loads the screen that
            // was stored before the shop opened.
            _screenManager.RemoveAllPersistantGameObjects();
            _screenManager.LoadScreen("helpPopUp");
        }
        else if (item.name == "MusicBtnMenu")
        {
            mGuiHandler.onMusicBtnClicked();
        }
      } 
   }

    public override void OnExitAnimationCompleted() 
	{
				if(callBack != null)
				{
						callBack();
						callBack = null;
				}
    }

    public override void OnEntryAnimationCompleted() 
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
        deviceback = true;
    }

    /// <summary>
    /// Only the status "true" changes anything; "false" and any other string are ignored. Example:
    /// id "2" with "true" raises a 1000 balance to 19000.
    /// </summary>
    private void onShopBtnClicked(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
       Debug.Log("Data Received");
        if(receivedStatus == "false")
        {
            return;
        }
        if(receivedStatus == "true")
        {
            switch(reqType)
            {
                case eEXTERNAL_REQ_TYPE.InAppConsumable:
                {
                    switch(requestedId)
                    {
                        case "1":
                             PlayerPrefs.SetInt("moneyRemain", PlayerPrefs.GetInt("moneyRemain") + 5000);
                             UpdateCashRemain();
                        break;
                        case "2":
                             PlayerPrefs.SetInt("moneyRemain", PlayerPrefs.GetInt("moneyRemain") + 18000);
                             UpdateCashRemain();
                        break;
                        case "3":
                             PlayerPrefs.SetInt("moneyRemain", PlayerPrefs.GetInt("moneyRemain") + 40000);
                             UpdateCashRemain();
                        break;

                        default:
                            break;
                    }
                }
                break;

                // For non-consumable requests only id "1" does anything, and it only writes a log
                // line.
                case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
                {
                    switch(requestedId)
                    {
                        case "1":
                            Debug.Log("Request completed");
                         break;
                        case "2":
                            break;
                        case "3":
                            break;
                        default:
                            break;
                    }
                }
                break;
            }
        }
    }
    //read device back
    void Update()
    {
        // GetKey stays true on every frame while the key is held; clearing deviceback first keeps
        // the reload from repeating.
        if (Input.GetKey(KeyCode.Escape) && deviceback)
        {
            deviceback = false;
            if (lifeBar)
            {
                Destroy(lifeBar);
                lifeBar = null;
            }
            string previousScreen = PlayerPrefs.GetString("GuiScreen");
            PlayerPrefs.SetString("GuiScreen", "CashShop");
            _screenManager.RemoveAllPersistantGameObjects();
            _screenManager.LoadScreen(previousScreen);
        }
    }
	
}
