using UnityEngine;

/// <summary>
/// The second menu's XP bar: its scale is the full scale with x shrunk to the XP fraction.
/// The caller applies mScaling.
/// </summary>
public class MenuProgressBarScript : MonoBehaviour
{
	public Vector3 mScaling;
	private Vector3 mvFullScale;

	void Awake()
	{
		mvFullScale = transform.localScale;
	}

	public void setProgressBarBegin(float xp)
	{
		mScaling = new Vector3(mvFullScale.x * xp, mvFullScale.y, mvFullScale.z);
	}
}
