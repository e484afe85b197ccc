// Stand-in for the Unity engine (not Unity's code): Object identity, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private static int siNextId;

		internal int miId = ++siNextId;
		internal bool mbDestroyed;
		internal string msName = "";

		public string name
		{
			get { return GetObjectName(); }
			set { SetObjectName(value); }
		}

		internal virtual string GetObjectName()
		{
			return msName;
		}

		internal virtual void SetObjectName(string sName)
		{
			msName = sName;
		}

		// Destroyed objects count as null, as in Unity.
		internal static bool IsNull(Object obj)
		{
			return ReferenceEquals(obj, null) || obj.mbDestroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = IsNull(a), bNullB = IsNull(b);
			return bNullA || bNullB ? bNullA && bNullB : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return miId;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			if (!IsNull(obj))
			{
				Engine.QueueDestroy(obj, t);
			}
		}

		public static void DestroyObject(Object obj, float t = 0f)
		{
			Destroy(obj, t);
		}

		/// <summary>
		/// Does nothing here, while Unity keeps the target alive through scene loads;
		/// Application.LoadLevel in this stub loads nothing either.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		private static Object Clone(Object original, bool bPlace, Vector3 vPosition, Quaternion qRotation)
		{
			GameObject objSource = original as GameObject;
			if (original is Component)
			{
				objSource = ((Component)original).gameObject;
			}
			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> lstCreated = new List<GameObject>();
			GameObject objRoot = CopyTree(objSource, dicMap, lstCreated);
			objRoot.msName = objSource.msName + "(Clone)";
			objRoot.transform.localPosition = bPlace ? vPosition : objSource.transform.position;
			objRoot.transform.localRotation = bPlace ? qRotation : objSource.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in dicMap)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, dicMap);
				}
			}
			foreach (GameObject obj in lstCreated)
			{
				Engine.AddToScene(obj);
			}
			Engine.Awaken(objRoot);
			return dicMap[original];
		}

		private static GameObject CopyTree(GameObject objSource, Dictionary<Object, Object> dicMap, List<GameObject> lstCreated)
		{
			GameObject objCopy = new GameObject(objSource.msName, false);
			lstCreated.Add(objCopy);
			objCopy.tag = objSource.tag;
			objCopy.mbActive = objSource.mbActive;
			dicMap[objSource] = objCopy;
			foreach (Component comp in objSource.mlstComponents)
			{
				if (comp is Transform)
				{
					Transform trSource = (Transform)comp;
					objCopy.transform.mvLocalPosition = trSource.mvLocalPosition;
					objCopy.transform.mqLocalRotation = trSource.mqLocalRotation;
					objCopy.transform.mvLocalScale = trSource.mvLocalScale;
					dicMap[comp] = objCopy.transform;
					continue;
				}
				Component compCopy = (Component)Activator.CreateInstance(comp.GetType(), true);
				compCopy.mobjGameObject = objCopy;
				objCopy.mlstComponents.Add(compCopy);
				dicMap[comp] = compCopy;
			}
			foreach (Transform trChild in objSource.transform.mlstChildren)
			{
				GameObject objChild = CopyTree(trChild.gameObject, dicMap, lstCreated);
				objChild.transform.mtrParent = objCopy.transform;
				objCopy.transform.mlstChildren.Add(objChild.transform);
			}
			return objCopy;
		}

		// Engine components copy their whole state; game scripts copy what Unity serialises
		// (public fields), other fields keep their initialisers.
		private static void CopyFields(Component compSource, Component compCopy, Dictionary<Object, Object> dicMap)
		{
			bool bEngine = compSource.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = compSource.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unity also copies non-public fields marked with SerializeField, which are
					// skipped here, and it deep-copies fields holding instances of Serializable
					// plain classes, whereas CopyValue hands the copy the same instance.
					if (!bEngine && (!field.IsPublic || field.IsInitOnly || !IsSerialisable(field.FieldType)))
					{
						continue;
					}
					field.SetValue(compCopy, CopyValue(field.GetValue(compSource), dicMap));
				}
			}
			if (compSource is Behaviour)
			{
				((Behaviour)compCopy).mbEnabled = ((Behaviour)compSource).mbEnabled;
			}
			compCopy.OnCopied();
		}

		private static bool IsSerialisable(Type t)
		{
			if (typeof(Delegate).IsAssignableFrom(t) || (t.IsArray && t.GetArrayRank() > 1))
			{
				return false;
			}
			return !t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>);
		}

		private static object CopyValue(object value, Dictionary<Object, Object> dicMap)
		{
			if (value is Object)
			{
				Object objMapped;
				return dicMap.TryGetValue((Object)value, out objMapped) ? objMapped : value;
			}
			if (value is Array && ((Array)value).Rank == 1)
			{
				Array arrSource = (Array)value;
				Array arrCopy = Array.CreateInstance(arrSource.GetType().GetElementType(), arrSource.Length);
				for (int i = 0; i < arrSource.Length; i++)
				{
					arrCopy.SetValue(CopyValue(arrSource.GetValue(i), dicMap), i);
				}
				return arrCopy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList lstCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
				{
					lstCopy.Add(CopyValue(item, dicMap));
				}
				return lstCopy;
			}
			return value;
		}
	}
}
