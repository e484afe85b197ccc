// Stand-in for the Unity engine (not Unity's code): an orthographic camera at its transform's
// position looking along +z. Screen maths run in double so that they round-trip exactly when
// pixelsPerUnit (Screen.height / (2 * orthographicSize)) is a power of two.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		// The first active scene camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.slstObjects)
				{
					Camera cam = go.IsLive && go.tag == "MainCamera" ? go.GetComponent<Camera>() : null;
					if (cam != null && cam.enabled)
					{
						return cam;
					}
				}
				return null;
			}
		}

		private double PixelsPerUnit { get { return Screen.height / (2.0 * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 vCam = transform.position;
			return new Vector3(
				(float)(((double)position.x - vCam.x) * PixelsPerUnit + Screen.width / 2.0),
				(float)(((double)position.y - vCam.y) * PixelsPerUnit + Screen.height / 2.0),
				(float)((double)position.z - vCam.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 vCam = transform.position;
			return new Vector3(
				(float)(vCam.x + ((double)position.x - Screen.width / 2.0) / PixelsPerUnit),
				(float)(vCam.y + ((double)position.y - Screen.height / 2.0) / PixelsPerUnit),
				(float)((double)vCam.z + position.z));
		}

		// Starts on the near clip plane, points along +z.
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), Vector3.forward);
		}
	}
}
