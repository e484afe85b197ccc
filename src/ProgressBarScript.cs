using UnityEngine;

/// <summary>
/// The XP bar of the screens: a TextureAnimation moved to the saved XP fraction.
/// </summary>
public class ProgressBarScript : TextureAnimation
{
	public void setProgressBarBegin(float xp)
	{
		setMoveBarBegin(xp);
	}
}
