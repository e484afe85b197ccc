/*
 * Shows the help popup. After the entry animation it requests the bottom banner ad and enables
 * Escape. The back button and Escape both load the screen stored under "GuiScreen", writing
 * "helpPopUp" there first.
 */
using UnityEngine;
using SimpleJSON;
public class helpPopUpHandler : GUIItemsManager
{
   private bool deviceback;
   void Start() 
   {
       Init();
   }
    public override void OnEntryAnimationCompleted() 
    {
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
        deviceback = true;
    }
   public override void OnSelectedEvent(GUIItem item)
   {
      if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
      {
         if(item.name == "BackBtn")           
         {
             // The previous screen is read before "helpPopUp" overwrites the stored name.
             string previousScreen = PlayerPrefs.GetString("GuiScreen");
             PlayerPrefs.SetString("GuiScreen", "helpPopUp");
             _screenManager.RemoveAllPersistantGameObjects();
             _screenManager.LoadScreen(previousScreen);
         }
      }
   }
    //read device back
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) && deviceback)
        {
            // GetKey repeats on every frame while the key is held; clearing the flag limits it to
            // one screen load.
            deviceback = false;
            string previousScreen = PlayerPrefs.GetString("GuiScreen");
            PlayerPrefs.SetString("GuiScreen", "helpPopUp");
            _screenManager.RemoveAllPersistantGameObjects();
            _screenManager.LoadScreen(previousScreen);
        }
    }

}
