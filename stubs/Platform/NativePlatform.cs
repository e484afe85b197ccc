/*
	Stand-in for the phone's ad, billing, game-service and notification SDKs: the native side
	that ExternalInterfaceHandler talks to. Every request is written to Log and answered on a
	later frame the way the SDKs answer through UnitySendMessage:
	GameObject.Find(receiver).SendMessage("OnNativeResult", "<type>|<id>|<result>").
	Billing and rating answer "false" (unpaid, not rated) unless a test set an answer with
	SetAnswer; everything else answers "true" (a rewarded video played to the end).
	ApplicationQuit also quits the application.
*/
using System.Collections.Generic;
using UnityEngine;

public static class NativePlatform
{
	private class Answer
	{
		public string mstrReceiver;
		public string mstrMessage;
		public int miFrame;
	}

	// What the game asked of the phone, one readable line each, for the host to print.
	public static List<string> Log = new List<string> ();

	private static Dictionary<string, string> mdictAnswers = new Dictionary<string, string> ();
	private static List<Answer> mlstAnswers = new List<Answer> ();
	private static GameObject mobjPump;

	public static void Request (string receiver, string type, string id)
	{
		Log.Add (id == string.Empty ? type : type + " " + id);
		string result;
		if (!mdictAnswers.TryGetValue (type, out result))
		{
			result = (type == "InAppConsumable" || type == "InAppNonConsumable" || type == "RateApplication") ? "false" : "true";
		}
		if (mobjPump == null)
		{
			mobjPump = new GameObject ("NativePlatform");
			Object.DontDestroyOnLoad (mobjPump);
			mobjPump.AddComponent<NativePlatformPump> ();
		}
		mlstAnswers.Add (new Answer { mstrReceiver = receiver, mstrMessage = type + "|" + id + "|" + result, miFrame = Time.frameCount });
		if (type == "ApplicationQuit")
		{
			Application.Quit ();
		}
	}

	public static void Notify (int id, long delaySeconds, string title, string message)
	{
		Log.Add ("Notification " + id + " in " + delaySeconds + " s: " + title + " / " + message);
	}

	// For tests only: the answer every later request of this type gets.
	public static void SetAnswer (string type, string result)
	{
		mdictAnswers [type] = result;
	}

	public static void Reset ()
	{
		Log.Clear ();
		mdictAnswers.Clear ();
		mlstAnswers.Clear ();
		mobjPump = null;
	}

	// Hands over the answers queued before this frame.
	internal static void Deliver ()
	{
		int frame = Time.frameCount;
		List<Answer> ready = mlstAnswers.FindAll (a => a.miFrame < frame);
		mlstAnswers.RemoveAll (a => a.miFrame < frame);
		foreach (Answer answer in ready)
		{
			GameObject receiver = GameObject.Find (answer.mstrReceiver);
			if (receiver != null)
			{
				receiver.SendMessage ("OnNativeResult", answer.mstrMessage);
			}
		}
	}
}

// The per-frame pump the SDKs' message loop stands for.
public class NativePlatformPump : MonoBehaviour
{
	void Update ()
	{
		NativePlatform.Deliver ();
	}
}
