// Stand-in for the Unity engine (not Unity's code): Component, Behaviour, MonoBehaviour, Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mobjGameObject;

		public GameObject gameObject { get { return mobjGameObject; } }
		public Transform transform { get { return mobjGameObject.transform; } }

		public string tag
		{
			get { return mobjGameObject.tag; }
			set { mobjGameObject.tag = value; }
		}

		internal override string GetObjectName()
		{
			return mobjGameObject.name;
		}

		internal override void SetObjectName(string sName)
		{
			mobjGameObject.name = sName;
		}

		// Called on an Instantiate copy after its fields were copied.
		internal virtual void OnCopied()
		{
		}

		public T GetComponent<T>() where T : Component
		{
			return mobjGameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return mobjGameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool mbEnabled = true;

		public bool enabled
		{
			get { return mbEnabled; }
			// Setting enabled only stores the flag in this stub; Unity also sends OnEnable or
			// OnDisable when the value changes on an active object.
			set { mbEnabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mbAwoken;
		internal bool mbStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, "");
		}

		// Runs the named method (any access level) as a coroutine.
		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Invoke(this, methodName, null), methodName);
		}

		// Ends the coroutines this behaviour started by that method name.
		public void StopCoroutine(string methodName)
		{
			Engine.slstCoroutines.ForEach(co => co.mbDone |= co.mobjOwner == this && co.msMethod == methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	// World position = parent world position + localPosition (parent rotation and scale are
	// not applied to positions); world rotation = parent rotation * localRotation.
	public class Transform : Component
	{
		internal Vector3 mvLocalPosition;
		internal Quaternion mqLocalRotation = Quaternion.identity;
		internal Vector3 mvLocalScale = Vector3.one;
		internal Transform mtrParent;
		internal readonly List<Transform> mlstChildren = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return mvLocalPosition; }
			set { mvLocalPosition = value; }
		}

		public Vector3 position
		{
			get { return mtrParent == null ? mvLocalPosition : mtrParent.position + mvLocalPosition; }
			set { mvLocalPosition = mtrParent == null ? value : value - mtrParent.position; }
		}

		public Quaternion localRotation
		{
			get { return mqLocalRotation; }
			set { mqLocalRotation = value; }
		}

		public Quaternion rotation
		{
			get { return mtrParent == null ? mqLocalRotation : mtrParent.rotation * mqLocalRotation; }
			set { mqLocalRotation = mtrParent == null ? value : Quaternion.Inverse(mtrParent.rotation) * value; }
		}

		public Vector3 localScale
		{
			get { return mvLocalScale; }
			set { mvLocalScale = value; }
		}

		// Setting it keeps the world position and rotation.
		public Transform parent
		{
			get { return mtrParent; }
			set { SetParentKeepWorld(value); }
		}

		private void SetParentKeepWorld(Transform parent)
		{
			Vector3 vPosition = position;
			Quaternion qRotation = rotation;
			if (mtrParent != null)
			{
				mtrParent.mlstChildren.Remove(this);
			}
			mtrParent = parent;
			if (parent != null)
			{
				parent.mlstChildren.Add(this);
				if (parent.gameObject.mbPrefab && !gameObject.mbPrefab)
				{
					Engine.MakePrefab(gameObject);
				}
			}
			position = vPosition;
			rotation = qRotation;
		}


		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException in this stub,
			// where Unity throws a UnityException saying the child is out of bounds.
			return mlstChildren[index];
		}

		internal Transform FindDirect(string sName)
		{
			return mlstChildren.Find(tr => tr.gameObject.msName == sName);
		}

		// A child by name, or a path of names ("a/b"), inactive children included.
		public Transform Find(string name)
		{
			Transform tr = this;
			foreach (string sPart in name.Split('/'))
			{
				tr = tr.FindDirect(sPart);
				if (tr == null)
				{
					return null;
				}
			}
			return tr;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			mqLocalRotation = mqLocalRotation * Quaternion.Euler(eulerAngles);
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}
	}
}
