// Stand-in for the Unity engine (not Unity's code): the host's side, the frame loop and the
// scene's bookkeeping. Engine is not Unity API; the host drives the game with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> slstObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> slstBehaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> slstCoroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, Object> sdicResources = new Dictionary<string, Object>();
		private static readonly List<KeyValuePair<Object, float>> slstDestroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<(Type, string, int), MethodInfo> sdicMethods = new Dictionary<(Type, string, int), MethodInfo>();

		// Set by Application.Quit (after OnApplicationQuit was sent).
		public static bool QuitRequested { get; internal set; }

		// Every scene object not destroyed, active or not; prefabs are not in the scene.
		public static IEnumerable<GameObject> SceneObjects
		{
			get { return slstObjects.FindAll(obj => !obj.mbDestroyed); }
		}

		// One frame: Time, Start, physics, Update, coroutines, deferred destroys, input edges.
		public static void Step(float dt)
		{
			Time.deltaTime = dt;
			Time.smoothDeltaTime = dt;
			Time.time += dt;
			Time.frameCount++;
			for (int i = 0; i < slstBehaviours.Count; i++)
			{
				MonoBehaviour mb = slstBehaviours[i];
				if (!mb.mbStarted && mb.mbAwoken && IsRunning(mb))
				{
					mb.mbStarted = true;
					object objResult = Invoke(mb, "Start", null);
					if (objResult is IEnumerator)
					{
						StartCoroutine(mb, (IEnumerator)objResult, "Start");
					}
				}
			}
			Physics.Step(dt);
			foreach (MonoBehaviour mb in slstBehaviours.ToArray())
			{
				if (mb.mbStarted && IsRunning(mb))
				{
					Call(mb, "Update", null);
				}
			}
			foreach (Coroutine co in slstCoroutines.ToArray())
			{
				if (!co.mbDone && (co.mobjOwner.mbDestroyed || !co.mobjOwner.gameObject.IsLive))
				{
					co.mbDone = true;
				}
				if (!co.mbDone && co.miLastFrame != Time.frameCount && Time.time >= co.mfResumeTime
					&& (co.mobjWaitFor == null || co.mobjWaitFor.mbDone))
				{
					Resume(co);
				}
			}
			slstCoroutines.RemoveAll(co => co.mbDone);
			ProcessDestroys();
			Input.ClearEdges();
		}

		// Empty scene (its objects now count as destroyed), no prefabs or resources, Time at 0,
		// input cleared, default screen. PlayerPrefs are kept (PlayerPrefs.DeleteAll clears them).
		public static void Reset()
		{
			foreach (GameObject go in slstObjects)
			{
				go.mbDestroyed = true;
				go.mlstComponents.ForEach(comp => comp.mbDestroyed = true);
			}
			slstObjects.Clear();
			slstBehaviours.Clear();
			slstCoroutines.Clear();
			slstDestroys.Clear();
			sdicResources.Clear();
			Physics.slstContacts.Clear();
			Time.deltaTime = Time.smoothDeltaTime = Time.time = 0f;
			Time.frameCount = 0;
			Input.Reset();
			Screen.width = 640;
			Screen.height = 1136;
			QuitRequested = false;
		}

		// Takes go and its children out of the scene: a template for Instantiate, never updated
		// nor found. Components added to it afterwards get no Awake.
		public static void MakePrefab(GameObject go)
		{
			MarkPrefab(go);
			slstObjects.RemoveAll(obj => obj.mbPrefab);
			slstBehaviours.RemoveAll(mb => mb.gameObject.mbPrefab);
			slstCoroutines.ForEach(co => co.mbDone |= co.mobjOwner.gameObject.mbPrefab);
		}

		private static void MarkPrefab(GameObject go)
		{
			go.mbPrefab = true;
			foreach (Transform trChild in go.transform.mlstChildren)
			{
				MarkPrefab(trChild.gameObject);
			}
		}

		// Screen pixels, origin bottom-left.
		public static void SetPointer(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		// Mouse button 0: the Down or Up edge is seen by the next Step only.
		public static void SetMouseButton(bool down)
		{
			Input.SetButton(down);
		}

		public static void SetKey(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		public static void SetScreenSize(int w, int h)
		{
			Screen.width = w;
			Screen.height = h;
		}

		// What Resources.Load(path) returns.
		public static void RegisterResource(string path, Object obj)
		{
			sdicResources[path] = obj;
		}

		// Sends OnApplicationPause(paused) to every behaviour on an active scene object.
		public static void PauseApplication(bool paused)
		{
			foreach (MonoBehaviour mb in slstBehaviours.ToArray())
			{
				if (!mb.mbDestroyed && mb.gameObject.IsLive)
				{
					Call(mb, "OnApplicationPause", paused);
				}
			}
		}

		internal static bool IsRunning(MonoBehaviour mb)
		{
			return !mb.mbDestroyed && mb.mbEnabled && mb.gameObject.IsLive;
		}

		internal static void AddToScene(GameObject go)
		{
			slstObjects.Add(go);
			foreach (Component comp in go.mlstComponents)
			{
				if (comp is MonoBehaviour)
				{
					slstBehaviours.Add((MonoBehaviour)comp);
				}
			}
		}

		// Awake on the not yet awoken behaviours of an active object and its active children.
		internal static void Awaken(GameObject go)
		{
			if (!go.IsLive)
			{
				return;
			}
			foreach (Component comp in go.mlstComponents.ToArray())
			{
				if (comp is MonoBehaviour)
				{
					Awaken((MonoBehaviour)comp);
				}
			}
			foreach (Transform trChild in go.transform.mlstChildren.ToArray())
			{
				Awaken(trChild.gameObject);
			}
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			if (!mb.mbAwoken && !mb.mbDestroyed)
			{
				mb.mbAwoken = true;
				Call(mb, "Awake", null);
			}
		}

		internal static void StopInactiveCoroutines()
		{
			slstCoroutines.ForEach(co => co.mbDone |= !co.mobjOwner.gameObject.activeInHierarchy);
		}

		internal static void QueueDestroy(Object obj, float fDelay)
		{
			slstDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + fDelay));
		}

		private static void ProcessDestroys()
		{
			List<KeyValuePair<Object, float>> lstDue = slstDestroys.FindAll(pair => pair.Value <= Time.time);
			if (lstDue.Count == 0)
			{
				return;
			}
			slstDestroys.RemoveAll(pair => pair.Value <= Time.time);
			foreach (KeyValuePair<Object, float> pair in lstDue)
			{
				DestroyNow(pair.Key);
			}
			slstObjects.RemoveAll(obj => obj.mbDestroyed);
			slstBehaviours.RemoveAll(mb => mb.mbDestroyed);
			slstCoroutines.RemoveAll(co => co.mobjOwner.mbDestroyed);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.mbDestroyed || obj is Transform)
			{
				return;
			}
			obj.mbDestroyed = true;
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				foreach (Transform trChild in go.transform.mlstChildren.ToArray())
				{
					DestroyNow(trChild.gameObject);
				}
				go.mlstComponents.ForEach(comp => comp.mbDestroyed = true);
				if (go.transform.mtrParent != null)
				{
					go.transform.mtrParent.mlstChildren.Remove(go.transform);
				}
			}
			else if (obj is Component)
			{
				((Component)obj).gameObject.mlstComponents.Remove((Component)obj);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string sMethod)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + sMethod + "' couldn't be started!");
				return null;
			}
			if (!mb.gameObject.IsLive)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.mobjOwner = mb;
			co.msMethod = sMethod;
			co.mstkRoutines.Push(routine);
			slstCoroutines.Add(co);
			Resume(co);
			return co;
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time, a
		// Coroutine its end; a yielded IEnumerator runs nested.
		private static void Resume(Coroutine co)
		{
			co.miLastFrame = Time.frameCount;
			co.mfResumeTime = 0f;
			co.mobjWaitFor = null;
			while (!co.mbDone)
			{
				IEnumerator objTop = co.mstkRoutines.Peek();
				bool bMore;
				try
				{
					bMore = objTop.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					co.mbDone = true;
					return;
				}
				if (!bMore)
				{
					co.mstkRoutines.Pop();
					co.mbDone = co.mstkRoutines.Count == 0;
					continue;
				}
				object objYield = objTop.Current;
				if (objYield is IEnumerator)
				{
					co.mstkRoutines.Push((IEnumerator)objYield);
					continue;
				}
				if (objYield is WaitForSeconds)
				{
					co.mfResumeTime = Time.time + ((WaitForSeconds)objYield).mfSeconds;
				}
				else if (objYield is Coroutine)
				{
					co.mobjWaitFor = (Coroutine)objYield;
				}
				return;
			}
		}

		// Calls a message method by name (any access level, declared in the class or a base);
		// false when there is none. Exceptions are logged and swallowed, as Unity does.
		internal static bool Call(object target, string sMethod, object arg)
		{
			object objResult;
			return TryInvoke(target, sMethod, arg, out objResult);
		}

		internal static object Invoke(object target, string sMethod, object arg)
		{
			object objResult;
			TryInvoke(target, sMethod, arg, out objResult);
			return objResult;
		}

		private static bool TryInvoke(object target, string sMethod, object arg, out object objResult)
		{
			objResult = null;
			MethodInfo method = FindMethod(target.GetType(), sMethod, arg == null ? 0 : 1);
			if (method == null)
			{
				return false;
			}
			try
			{
				objResult = method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string sMethod, int iArgs)
		{
			MethodInfo method;
			if (sdicMethods.TryGetValue((type, sMethod, iArgs), out method))
			{
				return method;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int iParams = m.GetParameters().Length;
					if (m.Name == sMethod && iParams <= 1 && (method == null || iParams == iArgs))
					{
						method = m;
					}
				}
				if (method != null)
				{
					break;
				}
			}
			sdicMethods[(type, sMethod, iArgs)] = method;
			return method;
		}

		private static void LogException(Exception e)
		{
			Console.Error.WriteLine("[exception] " + e);
		}
	}
}
