/*
	The game's bridge to the phone's services (ads, billing, game services, notifications).
	Each request goes to the native side as strings; the answer comes back a frame or more
	later through OnNativeResult, which calls that request's callback.
*/
using System;
using System.Collections.Generic;
using UnityEngine;

public enum eEXTERNAL_REQ_TYPE
{
	Show_Banner_Bottom_Ads,
	Hide_Banner_Ads,
	Show_FullScreen_Ads,
	Show_Video_Ads,
	InAppConsumable,
	InAppNonConsumable,
	Send_Achievement,
	Show_Achievement,
	Send_Score,
	Show_Score,
	RateApplication,
	ApplicationQuit
}

public enum eEXTERNAL_Build_Type
{
	Free,
	FreeWithAlphonso
}

public enum NotificationExecuteMode
{
	Inexact
}

public class ExternalInterfaceHandler : MonoBehaviour
{
	/// <summary>
	/// requestedId is the id given to SendRequest; result is the native side's answer text.
	/// </summary>
	public delegate void ReceivedCallBack (eEXTERNAL_REQ_TYPE type, string requestedId, string result);

	private static ExternalInterfaceHandler mInstance;

	// Callbacks waiting for an answer, oldest first, keyed by "<type>|<id>".
	private Dictionary<string, Queue<ReceivedCallBack>> mdictPending = new Dictionary<string, Queue<ReceivedCallBack>> ();

	public eEXTERNAL_Build_Type BuildType { get; set; } = eEXTERNAL_Build_Type.Free;

	public static ExternalInterfaceHandler Instance
	{
		get
		{
			// Created on first use and kept across scene loads; its GameObject's name is the
			// receiver the native side answers.
			if (mInstance == null)
			{
				GameObject obj = new GameObject ("ExternalInterfaceHandler");
				DontDestroyOnLoad (obj);
				mInstance = obj.AddComponent<ExternalInterfaceHandler> ();
			}
			return mInstance;
		}
	}

	public void SendRequest (eEXTERNAL_REQ_TYPE type, string id, ReceivedCallBack callBack)
	{
		// Send_Score with id "lb" queues under "Send_Score|lb"; answers for one key reach the
		// callbacks in the order they were sent.
		string key = type + "|" + id;
		if (!mdictPending.ContainsKey (key))
		{
			mdictPending [key] = new Queue<ReceivedCallBack> ();
		}
		// A null callback is queued too, so later answers stay paired with their requests.
		mdictPending [key].Enqueue (callBack);
		NativePlatform.Request (gameObject.name, type.ToString (), id);
	}

	public void SendNotification (int id, long delaySeconds, string title, string message, Color32 color, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode mode)
	{
		NativePlatform.Notify (id, delaySeconds, title, message);
	}

	// The native side's answer: "<type>|<id>|<result>".
	public void OnNativeResult (string answer)
	{
		int first = answer.IndexOf ('|');
		int last = answer.LastIndexOf ('|');
		// The key is everything before the last '|': "Show_Score|a|b|true" gives id "a|b" and
		// result "true". An answer with no pending key throws here.
		ReceivedCallBack callBack = mdictPending [answer.Substring (0, last)].Dequeue ();
		if (callBack != null)
		{
			// The text before the first '|' must name an eEXTERNAL_REQ_TYPE member, or Enum.Parse
			// throws.
			eEXTERNAL_REQ_TYPE type = (eEXTERNAL_REQ_TYPE)Enum.Parse (typeof (eEXTERNAL_REQ_TYPE), answer.Substring (0, first));
			callBack (type, answer.Substring (first + 1, last - first - 1), answer.Substring (last + 1));
		}
	}
}
