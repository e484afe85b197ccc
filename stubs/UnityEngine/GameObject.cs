// Stand-in for the Unity engine (not Unity's code): GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mlstComponents = new List<Component>();
		internal bool mbActive = true;
		internal bool mbPrefab;
		private readonly Transform mtrTransform;

		/// <summary>
		/// Any string can be assigned here, while Unity raises an error when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string sName, bool bAddToScene)
		{
			msName = sName;
			mtrTransform = new Transform();
			mtrTransform.mobjGameObject = this;
			mlstComponents.Add(mtrTransform);
			if (bAddToScene)
			{
				Engine.AddToScene(this);
			}
		}

		public Transform transform { get { return mtrTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mbActive; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!mbActive)
				{
					return false;
				}
				return mtrTransform.mtrParent == null || mtrTransform.mtrParent.gameObject.activeInHierarchy;
			}
		}

		// Live in the scene: not destroyed, not a prefab, active.
		internal bool IsLive
		{
			get { return !mbDestroyed && !mbPrefab && activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			if (mbActive == value)
			{
				return;
			}
			bool bWasActive = activeInHierarchy;
			mbActive = value;
			if (mbPrefab || mbDestroyed)
			{
				return;
			}
			if (!bWasActive && activeInHierarchy)
			{
				Engine.Awaken(this);
			}
			else if (bWasActive && !value)
			{
				Engine.StopInactiveCoroutines();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component comp = (Component)Activator.CreateInstance(componentType, true);
			comp.mobjGameObject = this;
			mlstComponents.Add(comp);
			if (!mbPrefab && comp is MonoBehaviour)
			{
				Engine.slstBehaviours.Add((MonoBehaviour)comp);
				if (activeInHierarchy)
				{
					Engine.Awaken((MonoBehaviour)comp);
				}
			}
			return comp;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component comp in mlstComponents)
			{
				if (type.IsInstanceOfType(comp))
				{
					return comp;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] arrFound = GetComponentsInChildren<T>();
			return arrFound.Length > 0 ? arrFound[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> lstFound = new List<T>();
			CollectComponents(lstFound, includeInactive);
			return lstFound.ToArray();
		}

		private void CollectComponents<T>(List<T> lstFound, bool bIncludeInactive) where T : Component
		{
			if (!bIncludeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component comp in mlstComponents)
			{
				if (comp is T)
				{
					lstFound.Add((T)comp);
				}
			}
			foreach (Transform trChild in mtrTransform.mlstChildren)
			{
				trChild.gameObject.CollectComponents(lstFound, bIncludeInactive);
			}
		}

		// To every script on this object that has the method (any access level).
		public void SendMessage(string methodName, object value)
		{
			bool bReceived = false;
			foreach (Component comp in mlstComponents.ToArray())
			{
				if (comp is MonoBehaviour && Engine.Call(comp, methodName, value))
				{
					bReceived = true;
				}
			}
			if (!bReceived)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Active scene objects only; "a/b" is a path of names, "/a/b" starts at a root.
		public static GameObject Find(string name)
		{
			string[] arrParts = name.TrimStart('/').Split('/');
			foreach (GameObject obj in Engine.slstObjects)
			{
				if (!obj.IsLive || obj.msName != arrParts[0] || (name.StartsWith("/") && obj.transform.parent != null))
				{
					continue;
				}
				Transform tr = obj.transform;
				for (int i = 1; i < arrParts.Length && tr != null; i++)
				{
					tr = tr.FindDirect(arrParts[i]);
				}
				if (tr != null && tr.gameObject.activeInHierarchy)
				{
					return tr.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject obj in Engine.slstObjects)
			{
				if (obj.IsLive && obj.tag == tag)
				{
					return obj;
				}
			}
			return null;
		}
	}
}
