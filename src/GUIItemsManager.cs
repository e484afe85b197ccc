using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every screen handler. The screen is the root of its GUIItem children; it is Settled
/// once every active movement among its children has finished entering.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public CScreenManager _screenManager;
	public eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;

	private List<movement> mlistEntering = new List<movement>();

	/// <summary>
	/// Called by the handlers from their Start.
	/// </summary>
	public void Init()
	{
		foreach(GUIItem item in GetComponentsInChildren<GUIItem>(true))
		{
			item.mobjScreen = this;
		}

		mlistEntering.Clear();
		foreach(movement move in GetComponentsInChildren<movement>())
		{
			move.onCallBack = onItemEntered;
			mlistEntering.Add(move);
		}
		StartCoroutine(waitForEntry());
	}

	private void onItemEntered(GameObject obj)
	{
		mlistEntering.Remove(obj.GetComponent<movement>());
	}

	private IEnumerator waitForEntry()
	{
		// One frame at least, so the handler's Start has finished before OnEntryAnimationCompleted.
		// An item switched off during the entry never finishes it and is not waited for.
		do
		{
			yield return null;
			mlistEntering.RemoveAll(move => move == null || !move.enabled || !move.gameObject.activeInHierarchy);
		}
		while(mlistEntering.Count > 0 && meState == eGUI_ITEMS_MANAGER_STATE.Entering);

		// A screen that began its exit meanwhile does not settle.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Entering)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
	}

	/// <summary>
	/// Called by CScreenManager when another screen is loaded. There is no exit animation, so
	/// the exit completes at once and the screen is destroyed at the end of the frame.
	/// </summary>
	public void Exit()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
		OnExitAnimationCompleted();
		Destroy(gameObject);
	}

	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}
}
