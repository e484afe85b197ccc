// Stand-in for the Unity engine (not Unity's code): settings, time, input, screen, application,
// resources, logging, coroutine types, and the plain components and assets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// In memory; a key keeps the type it was last set with, other getters give the default.
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> sdicValues = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { sdicValues[key] = value; }
		public static void SetFloat(string key, float value) { sdicValues[key] = value; }
		public static void SetString(string key, string value) { sdicValues[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return sdicValues.ContainsKey(key); }
		public static void DeleteAll() { sdicValues.Clear(); }

		private static T Get<T>(string sKey, T defaultValue)
		{
			object value;
			return sdicValues.TryGetValue(sKey, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	// Fed by the host through Engine; edges last one Step.
	public static class Input
	{
		private static bool mbButton, mbButtonDown, mbButtonUp;
		private static readonly HashSet<KeyCode> sstHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sstUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mbButtonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mbButtonUp; }
		public static bool GetKey(KeyCode key) { return sstHeld.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sstUp.Contains(key); }

		internal static void SetButton(bool bDown)
		{
			if (bDown != mbButton)
			{
				mbButtonDown |= bDown;
				mbButtonUp |= !bDown;
			}
			mbButton = bDown;
		}

		internal static void SetKey(KeyCode key, bool bDown)
		{
			if (bDown)
			{
				sstHeld.Add(key);
			}
			else if (sstHeld.Remove(key))
			{
				sstUp.Add(key);
			}
		}

		internal static void ClearEdges()
		{
			mbButtonDown = mbButtonUp = false;
			sstUp.Clear();
		}

		internal static void Reset()
		{
			ClearEdges();
			mbButton = false;
			sstHeld.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 1136;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		// Sends OnApplicationQuit to every scene behaviour, then sets Engine.QuitRequested.
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Engine.slstBehaviours.ToArray())
			{
				if (!mb.mbDestroyed)
				{
					Engine.Call(mb, "OnApplicationQuit", null);
				}
			}
			Engine.QuitRequested = true;
		}

		// One scene here: nothing is loaded.
		public static void LoadLevel(string name)
		{
		}
	}

	public static class Resources
	{
		// What the host registered under path (Engine.RegisterResource), else null.
		public static Object Load(string path)
		{
			Object obj;
			return Engine.sdicResources.TryGetValue(path, out obj) ? obj : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine("[log] " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("[error] " + message); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float mfSeconds;

		public WaitForSeconds(float seconds)
		{
			mfSeconds = seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour mobjOwner;
		internal string msMethod;
		internal readonly Stack<IEnumerator> mstkRoutines = new Stack<IEnumerator>();
		internal float mfResumeTime;
		internal Coroutine mobjWaitFor;
		internal int miLastFrame;
		internal bool mbDone;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		// host helper (not Unity API): a blank placeholder with a name.
		public Texture2D(string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		// host helper (not Unity API): a silent placeholder with a name.
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		private readonly string msText;

		public TextAsset(string text)
		{
			msText = text;
		}

		public string text { get { return msText; } }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		// host helper (not Unity API): a plain white material.
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		internal bool mbEnabled = true;
		private Material mobjMaterial;
		private bool mbMaterialOwn;

		public bool enabled
		{
			get { return mbEnabled; }
			set { mbEnabled = value; }
		}

		// On first use each renderer gets its own copy of the material it was given, as in Unity.
		public Material material
		{
			get
			{
				if (!mbMaterialOwn)
				{
					mobjMaterial = mobjMaterial == null ? new Material() : new Material(mobjMaterial);
					mbMaterialOwn = true;
				}
				return mobjMaterial;
			}
			set
			{
				mobjMaterial = value;
				mbMaterialOwn = true;
			}
		}

		internal override void OnCopied()
		{
			mbMaterialOwn = false;
		}
	}

	// Starts with two points, as Unity's does.
	public class LineRenderer : Renderer
	{
		private Vector3[] marrPositions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= marrPositions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			marrPositions[index] = position;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private bool mbPlaying;

		public bool isPlaying { get { return mbPlaying; } }

		public void Play() { mbPlaying = clip != null; }
		public void Stop() { mbPlaying = false; }
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		internal AnimationClip mobjClip;
		public float speed = 1f;
	}

	// Holds clips by name (AddClip). Play/CrossFade set clip to the clip asked for, so the
	// host reads the current pose as animation.clip.name; nothing is animated.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		private Dictionary<string, AnimationState> mdicStates = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return mdicStates.TryGetValue(name, out state) ? state : null;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState state = new AnimationState();
			state.mobjClip = clip;
			mdicStates[newName] = state;
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			clip = state.mobjClip;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		internal override void OnCopied()
		{
			Dictionary<string, AnimationState> dicStates = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> pair in mdicStates)
			{
				AnimationState state = new AnimationState();
				state.mobjClip = pair.Value.mobjClip;
				state.speed = pair.Value.speed;
				dicStates[pair.Key] = state;
			}
			mdicStates = dicStates;
		}
	}
}
