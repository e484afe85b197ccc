/*
 * Holds a parameterless callback delegate for a GUIItemsManager subclass; selection events only
 * check the settled state.
 */
using UnityEngine;

public class emptyScreenHandler : GUIItemsManager
{
    public delegate void callBackDelegate();

    public emptyScreenHandler.callBackDelegate callBack;

    void Start()
    {
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
        }
    }
}
