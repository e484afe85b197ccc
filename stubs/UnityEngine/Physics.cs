// Stand-in for the Unity engine (not Unity's code): plain physics. Bodies move by velocity,
// overlapping colliders raise OnCollisionEnter, static colliders reflect moving bodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode
	{
		Impulse = 1
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation;

		// An impulse changes the velocity by force / mass at once.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// The mode is ignored, so every call acts as an impulse; in Unity, ForceMode.Force and
			// Acceleration scale by the fixed time step, and Acceleration and VelocityChange
			// ignore mass.
			velocity = velocity + force / mass;
		}
	}

	// Data only: no spring is simulated.
	public class SpringJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class Collider : Component
	{
		internal bool mbEnabled = true;

		public bool enabled
		{
			get { return mbEnabled; }
			set { mbEnabled = value; }
		}

		// The Rigidbody on this object or the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform tr = transform; tr != null; tr = tr.parent)
				{
					Rigidbody body = tr.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}
	}

	// World radius = radius * the largest absolute localScale component.
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		/// <summary>
		/// The offset is scaled by localScale only, with no rotation or parent scale, while Unity
		/// places colliders with the full world transform.
		/// </summary>
		internal Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.localScale); } }

		internal float WorldRadius
		{
			get
			{
				Vector3 vScale = transform.localScale;
				return radius * Math.Max(Math.Abs(vScale.x), Math.Max(Math.Abs(vScale.y), Math.Abs(vScale.z)));
			}
		}
	}

	// An axis-aligned box (rotation is not applied), scaled by localScale.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 WorldCenter { get { return transform.position + Vector3.Scale(center, transform.localScale); } }

		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 vSize = Vector3.Scale(size, transform.localScale);
				return new Vector3(Math.Abs(vSize.x), Math.Abs(vSize.y), Math.Abs(vSize.z)) / 2f;
			}
		}
	}

	// Seen from one side: the other object of the contact.
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics
	{
		private static readonly Vector3 svGravity = new Vector3(0f, -9.81f, 0f);

		internal static readonly HashSet<long> slstContacts = new HashSet<long>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray, out hitInfo, float.PositiveInfinity);
		}

		// The nearest collider the ray enters (one that contains the origin is not hit).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			// Only collider is filled in here; Unity also sets the hit point, normal and distance.
			hitInfo = new RaycastHit();
			float fBest = maxDistance;
			foreach (Collider col in LiveColliders())
			{
				float fDist;
				if (RayHit(ray, col, out fDist) && fDist <= fBest)
				{
					fBest = fDist;
					hitInfo.collider = col;
				}
			}
			return hitInfo.collider != null;
		}

		internal static void Step(float dt)
		{
			// New world positions are worked out first and set parents first, so that a moving
			// body is not also carried by a moving parent.
			List<KeyValuePair<Transform, Vector3>> lstMoves = new List<KeyValuePair<Transform, Vector3>>();
			foreach (GameObject go in Engine.slstObjects.ToArray())
			{
				Rigidbody body = go.IsLive ? go.GetComponent<Rigidbody>() : null;
				if (body != null && !body.isKinematic)
				{
					if (body.useGravity)
					{
						body.velocity = body.velocity + svGravity * dt;
					}
					lstMoves.Add(new KeyValuePair<Transform, Vector3>(go.transform, go.transform.position + body.velocity * dt));
				}
			}
			lstMoves.Sort((a, b) => Depth(a.Key).CompareTo(Depth(b.Key)));
			lstMoves.ForEach(move => move.Key.position = move.Value);

			List<Collider> lstColliders = LiveColliders();
			Rigidbody[] arrBodies = lstColliders.ConvertAll(col => col.attachedRigidbody).ToArray();
			HashSet<long> lstTouching = new HashSet<long>();
			List<Collider[]> lstNew = new List<Collider[]>();
			for (int i = 0; i < lstColliders.Count; i++)
			{
				for (int j = i + 1; j < lstColliders.Count; j++)
				{
					Collider colA = lstColliders[i], colB = lstColliders[j];
					Rigidbody bodyA = arrBodies[i], bodyB = arrBodies[j];
					bool bMovingA = bodyA != null && !bodyA.isKinematic, bMovingB = bodyB != null && !bodyB.isKinematic;
					Vector3 vNormal;
					if ((!bMovingA && !bMovingB) || colA.gameObject == colB.gameObject || (bodyA != null && bodyA == bodyB)
						|| !Overlap(colA, colB, out vNormal))
					{
						continue;
					}
					// vNormal points from B towards A.
					if (bMovingA && bodyB == null)
					{
						Reflect(bodyA, vNormal);
					}
					else if (bMovingB && bodyA == null)
					{
						Reflect(bodyB, -vNormal);
					}
					long lKey = ((long)colA.miId << 32) | (uint)colB.miId;
					lstTouching.Add(lKey);
					if (!slstContacts.Contains(lKey))
					{
						lstNew.Add(new Collider[] { colA, colB });
					}
				}
			}
			slstContacts.Clear();
			slstContacts.UnionWith(lstTouching);
			// Only OnCollisionEnter is sent; Unity also sends OnCollisionStay and OnCollisionExit.
			foreach (Collider[] arrPair in lstNew)
			{
				SendCollision(arrPair[0], arrPair[1]);
				SendCollision(arrPair[1], arrPair[0]);
			}
		}

		private static int Depth(Transform tr)
		{
			int iDepth = 0;
			for (; tr.parent != null; tr = tr.parent)
			{
				iDepth++;
			}
			return iDepth;
		}

		/// <summary>
		/// The inward part of the velocity is mirrored in full, as with bounciness 1, while Unity's
		/// default material does not bounce. A body meeting a kinematic or another moving body gets
		/// no velocity change here, unlike Unity, which resolves those contacts too.
		/// </summary>
		private static void Reflect(Rigidbody body, Vector3 vNormal)
		{
			float fInto = Vector3.Dot(body.velocity, vNormal);
			if (fInto < 0f)
			{
				body.velocity = body.velocity - vNormal * (2f * fInto);
			}
		}

		private static void SendCollision(Collider colSelf, Collider colOther)
		{
			Collision collision = new Collision();
			collision.collider = colOther;
			foreach (Component comp in colSelf.gameObject.mlstComponents.ToArray())
			{
				if (comp is MonoBehaviour && !comp.mbDestroyed)
				{
					Engine.Call(comp, "OnCollisionEnter", collision);
				}
			}
		}

		private static List<Collider> LiveColliders()
		{
			List<Collider> lstColliders = new List<Collider>();
			foreach (GameObject go in Engine.slstObjects)
			{
				if (go.IsLive)
				{
					foreach (Component comp in go.mlstComponents)
					{
						if (comp is Collider && ((Collider)comp).mbEnabled)
						{
							lstColliders.Add((Collider)comp);
						}
					}
				}
			}
			return lstColliders;
		}

		// Overlap test; vNormal is the contact normal pointing from b towards a.
		private static bool Overlap(Collider a, Collider b, out Vector3 vNormal)
		{
			if (a is SphereCollider && b is SphereCollider)
			{
				SphereCollider sa = (SphereCollider)a, sb = (SphereCollider)b;
				Vector3 vDiff = sa.WorldCenter - sb.WorldCenter;
				vNormal = vDiff.magnitude > 0f ? vDiff / vDiff.magnitude : Vector3.up;
				return vDiff.magnitude < sa.WorldRadius + sb.WorldRadius;
			}
			if (a is SphereCollider)
			{
				return SphereBox((SphereCollider)a, (BoxCollider)b, out vNormal);
			}
			if (b is SphereCollider)
			{
				bool bHit = SphereBox((SphereCollider)b, (BoxCollider)a, out vNormal);
				vNormal = -vNormal;
				return bHit;
			}
			BoxCollider ba = (BoxCollider)a, bb = (BoxCollider)b;
			Vector3 vDelta = ba.WorldCenter - bb.WorldCenter;
			Vector3 vPen = ba.HalfExtents + bb.HalfExtents - new Vector3(Math.Abs(vDelta.x), Math.Abs(vDelta.y), Math.Abs(vDelta.z));
			vNormal = AxisNormal(vPen, vDelta);
			return vPen.x > 0f && vPen.y > 0f && vPen.z > 0f;
		}

		// vNormal points from the box towards the sphere.
		private static bool SphereBox(SphereCollider sphere, BoxCollider box, out Vector3 vNormal)
		{
			Vector3 vCentre = sphere.WorldCenter, vBox = box.WorldCenter, vHalf = box.HalfExtents;
			Vector3 vClosest = new Vector3(
				Mathf.Clamp(vCentre.x, vBox.x - vHalf.x, vBox.x + vHalf.x),
				Mathf.Clamp(vCentre.y, vBox.y - vHalf.y, vBox.y + vHalf.y),
				Mathf.Clamp(vCentre.z, vBox.z - vHalf.z, vBox.z + vHalf.z));
			Vector3 vDiff = vCentre - vClosest;
			if (vDiff.sqrMagnitude > 0f)
			{
				vNormal = vDiff / vDiff.magnitude;
				return vDiff.magnitude < sphere.WorldRadius;
			}
			Vector3 vDelta = vCentre - vBox;
			vNormal = AxisNormal(vHalf - new Vector3(Math.Abs(vDelta.x), Math.Abs(vDelta.y), Math.Abs(vDelta.z)), vDelta);
			return true;
		}

		// Along the axis of least penetration, signed by vDelta.
		private static Vector3 AxisNormal(Vector3 vPen, Vector3 vDelta)
		{
			if (vPen.x <= vPen.y && vPen.x <= vPen.z)
			{
				return new Vector3(vDelta.x >= 0f ? 1f : -1f, 0f, 0f);
			}
			if (vPen.y <= vPen.z)
			{
				return new Vector3(0f, vDelta.y >= 0f ? 1f : -1f, 0f);
			}
			return new Vector3(0f, 0f, vDelta.z >= 0f ? 1f : -1f);
		}

		private static bool RayHit(Ray ray, Collider col, out float fDist)
		{
			fDist = 0f;
			if (col is SphereCollider)
			{
				SphereCollider sphere = (SphereCollider)col;
				Vector3 vTo = ray.origin - sphere.WorldCenter;
				float fB = Vector3.Dot(vTo, ray.direction);
				float fC = vTo.sqrMagnitude - sphere.WorldRadius * sphere.WorldRadius;
				float fDisc = fB * fB - fC;
				if (fC <= 0f || fDisc < 0f || fB > 0f)
				{
					return false;
				}
				fDist = -fB - (float)Math.Sqrt(fDisc);
				return true;
			}
			BoxCollider box = (BoxCollider)col;
			Vector3 vMin = box.WorldCenter - box.HalfExtents, vMax = box.WorldCenter + box.HalfExtents;
			float fNear = float.NegativeInfinity, fFar = float.PositiveInfinity;
			float[] arrOrigin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] arrDir = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] arrMin = { vMin.x, vMin.y, vMin.z }, arrMax = { vMax.x, vMax.y, vMax.z };
			for (int i = 0; i < 3; i++)
			{
				if (arrDir[i] == 0f)
				{
					if (arrOrigin[i] < arrMin[i] || arrOrigin[i] > arrMax[i])
					{
						return false;
					}
					continue;
				}
				float fT1 = (arrMin[i] - arrOrigin[i]) / arrDir[i], fT2 = (arrMax[i] - arrOrigin[i]) / arrDir[i];
				if (Math.Min(fT1, fT2) > fNear)
				{
					fNear = Math.Min(fT1, fT2);
				}
				fFar = Math.Min(fFar, Math.Max(fT1, fT2));
			}
			if (fNear > fFar || fNear < 0f)
			{
				return false;
			}
			fDist = fNear;
			return true;
		}
	}
}
