/*
 * Runs an energy shop screen that shows lives remaining, level and the XP bar. Unless the
 * "purchased" pref equals 1, it also shows a purchase-offer object. The three shop buttons send
 * consumable purchase requests with ids "4", "5" and "6" through ExternalInterfaceHandler. Each
 * reply arrives in onShopBtnClicked, which adds lives and calls UpdateLifeVaule to refresh the
 * label and drop the offer. The Back button and the device Escape key both return to the screen
 * named in the GuiScreen pref. Escape works only after the entry animation has finished, and only
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class energyShopHandler : GUIItemsManager {
	public delegate void callBackDelegate();
	public callBackDelegate callBack;
	
	public GameObject _LifeRemain ;
	public GameObject _lifeBar ;
	public GameObject _levelUp ;
	public GameObject _anyPurchase ;
	
	private GameObject lifeBar;
	private GameObject mobjLifeRemain ;	
	private GameObject mobjAnyPurchase ;
	
	private GuiHandler mGuiHandler ;
	/// <summary>
	/// Set only when the entry animation completes and cleared on the first Escape. Input.GetKey
	/// stays true every frame the key is held, so without this flag the screen would reload
	/// repeatedly.
	/// </summary>
	private bool deviceback = false;
	
	static Dictionary<string , int> cn;
	static Dictionary<string , int> co;
	
	private void Start() 
	{
		Init();
		
		mGuiHandler = _screenManager.GetComponent<GuiHandler>() ;
		mGuiHandler.CheckPressCount();
		
		// Any value other than 1, including the default 0 for a missing key, counts as not
		// purchased.
		if(PlayerPrefs.GetInt("purchased") != 1)
		{
			mobjAnyPurchase= (GameObject)Instantiate(_anyPurchase);
			_screenManager.AddPersistantObject(mobjAnyPurchase) ;
		}
		
		if(_LifeRemain != null)
		{
			mobjLifeRemain = (GameObject)Instantiate(_LifeRemain) ;
			_screenManager.AddPersistantObject(mobjLifeRemain) ;
			
			int lifeRemain = PlayerPrefs.GetInt("lifeRemain") ;
			string s = string.Empty + lifeRemain ;
			mobjLifeRemain.GetComponent<GUIText>().text = s ;
		}
		
		if(_levelUp != null)
		{
			GameObject obj = (GameObject)Instantiate(_levelUp);
			_screenManager.AddPersistantObject(obj) ;
			int level = PlayerPrefs.GetInt("levelUp") ;
			string s = string.Empty + level ;
			obj.GetComponent<GUIText>().text = s ;
		}
		
		if(_lifeBar != null)
		{	
			lifeBar = (GameObject) Instantiate(_lifeBar);
		
			float xp = PlayerPrefs.GetFloat("Xp") ;
			lifeBar.GetComponent<ProgressBarScript>().setProgressBarBegin(xp) ;
		}
		
	}
	
	/// <summary>
	/// For i from 4 to 6, copies the string pref "honeyquest100"+i into the label named
	/// "ItemCost"+i. For example, i = 4 reads "honeyquest1004". Labels that are not in the scene
	/// are skipped.
	/// </summary>
	private void setLocalPrice ()
	{
		for (int i = 4; i<=6; i++) {
			if (GameObject.Find ("ItemCost" + i) != null) 
			{
				GameObject.Find ("ItemCost" + i).GetComponent<GUIText> ().text = PlayerPrefs.GetString ("honeyquest100" + i);
			
			}
		}
	}
	public void UpdateLifeVaule()
	{
		// After the first successful purchase the offer is hidden and purchased is saved as 1, so
		// Start will not create it on later visits.
		if(mobjAnyPurchase)
		{
			mobjAnyPurchase.SetActive(false) ;
			PlayerPrefs.SetInt("purchased" , 1) ;
			mGuiHandler.removeAdds();
		}
		
		int lifeRemain = PlayerPrefs.GetInt("lifeRemain") ;
		Debug.Log (lifeRemain);
		string s = string.Empty + lifeRemain ;
		// Requires _LifeRemain to have been assigned, since mobjLifeRemain is created only in
		// Start.
		mobjLifeRemain.GetComponent<GUIText>().text = s ;
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			if(item.name == "ShopBtnOne")
			{
				// The id sent here must match a case in onShopBtnClicked, or a successful purchase
				// grants nothing.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable , "4" , onShopBtnClicked);
			}else if(item.name == "ShopBtnTwo")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable , "5" , onShopBtnClicked);
				
			}else if(item.name == "ShopBtnThree")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable , "6" , onShopBtnClicked);
				
			}else if(item.name == "BackBtn")
			{
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				// The return target is read before GuiScreen is overwritten with "EnergyShop".
				// Swapping these two steps would send the player back to this shop.
				string previousScreen = PlayerPrefs.GetString("GuiScreen");
				print (previousScreen);
				PlayerPrefs.SetString("GuiScreen","EnergyShop");
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen(previousScreen);
			}else if(item.name == "WatchVideoBtn")
			{
				mGuiHandler.ShowVideoAds("2");	
			}else if(item.name == "HelpBtn")
			{
				if(lifeBar)
				{
					Destroy(lifeBar);
					lifeBar = null;	
				}
				
				_screenManager.RemoveAllPersistantGameObjects();
				_screenManager.LoadScreen("helpPopUp");
			}else if(item.name == "MusicBtnMenu")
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
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty , null);
		deviceback = true;
	}
	
	private void onShopBtnClicked(eEXTERNAL_REQ_TYPE reqType , string requestedId , string receivedStatus)
	{
		Debug.Log("Data Received");
		// Only the exact string "true" grants anything. "false" and any other status leave lives
		// unchanged.
		if(receivedStatus == "false")
		{
		}else if(receivedStatus == "true")
		{
			switch(reqType)
			{
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				switch(requestedId)
				{
				case "4":
					// For example, with 3 lives a successful id "4" saves 13, "5" saves 28 and "6"
					// saves 63.
					PlayerPrefs.SetInt("lifeRemain" , PlayerPrefs.GetInt("lifeRemain") + 10) ;
					UpdateLifeVaule();
					break;
				case "5":
					PlayerPrefs.SetInt("lifeRemain" , PlayerPrefs.GetInt("lifeRemain") + 25) ;
					UpdateLifeVaule();
					break;
				case "6":
					PlayerPrefs.SetInt("lifeRemain" , PlayerPrefs.GetInt("lifeRemain") + 60) ;
					UpdateLifeVaule();
					break;
				}
				break;
			// Non-consumable replies change no state here.
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				switch(requestedId)
				{
				case "1":
					Debug.Log("Request completed");
					break;
				case "2":
					break;
				case "3":
					break;
				}
				break;
			}
		}
		
	}

	void Update()
	{
		// Mirrors the Back button, but is guarded by deviceback.
		if(Input.GetKey(KeyCode.Escape) && deviceback == true)
		{
			deviceback = false;
			if(lifeBar)
			{
				Destroy(lifeBar);
				lifeBar = null;	
			}
			string previousScreen = PlayerPrefs.GetString("GuiScreen");
			print (previousScreen);
			PlayerPrefs.SetString("GuiScreen","EnergyShop");
			_screenManager.RemoveAllPersistantGameObjects();
			_screenManager.LoadScreen(previousScreen);
		}
	}
}
