// Stand-in for the Unity engine (not Unity's code): the legacy GUIElement, GUITexture, GUIText.
// transform.position x,y are viewport coordinates (0..1); see GetScreenRect for the rectangle.
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		// Whether the screen point is inside the element (enabled, on an active object).
		public bool HitTest(Vector3 screenPosition)
		{
			return mbEnabled && gameObject.IsLive && ScreenRect().Contains(screenPosition);
		}

		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return HitTest(screenPosition);
		}

		internal virtual Rect ScreenRect()
		{
			return new Rect(0f, 0f, 0f, 0f);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		// host helper (not Unity API): centre cx = x * Screen.width, cy = y * Screen.height;
		// width = localScale.x * Screen.width + pixelInset.width (height likewise);
		// left = cx - localScale.x * Screen.width / 2 + pixelInset.x (bottom likewise).
		public Rect GetScreenRect()
		{
			Vector3 vPosition = transform.position, vScale = transform.localScale;
			float fCx = vPosition.x * Screen.width, fCy = vPosition.y * Screen.height;
			return new Rect(fCx - vScale.x * Screen.width / 2f + pixelInset.x, fCy - vScale.y * Screen.height / 2f + pixelInset.y,
				vScale.x * Screen.width + pixelInset.width, vScale.y * Screen.height + pixelInset.height);
		}

		internal override Rect ScreenRect()
		{
			return GetScreenRect();
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public float lineSpacing = 1f;
		private Material mobjMaterial;
		private bool mbMaterialOwn;

		// Each GUIText gets its own copy on first use, as Unity instances it.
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
		}

		// host helper (not Unity API): text has no measured size here, so a 40 x 40 pixel box
		// around the anchor point (x * Screen.width, y * Screen.height).
		public Rect GetScreenRect()
		{
			Vector3 vPosition = transform.position;
			return new Rect(vPosition.x * Screen.width - 20f, vPosition.y * Screen.height - 20f, 40f, 40f);
		}

		internal override Rect ScreenRect()
		{
			return GetScreenRect();
		}

		internal override void OnCopied()
		{
			mbMaterialOwn = false;
		}
	}
}
