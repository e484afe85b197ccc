using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The frame table of the sprite atlas, read from a text asset: one frame a line,
/// "name x y width height" in atlas pixels.
/// </summary>
public class SpriteAtlasDataHandler : MonoBehaviour
{
	public TextAsset _atlasData;
	private Dictionary<string, Rect> mdicFrames = null;

	// The table is read on the first look-up, so the asset may be set after Awake.
	public bool getFrame(string frameName, out Rect frame)
	{
		if (mdicFrames == null)
		{
			readFrames();
		}
		return mdicFrames.TryGetValue(frameName, out frame);
	}

	void readFrames()
	{
		mdicFrames = new Dictionary<string, Rect>();
		foreach (string line in _atlasData.text.Split('\n'))
		{
			string[] parts = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 5)
			{
				continue;
			}
			mdicFrames[parts[0]] = new Rect(float.Parse(parts[1], CultureInfo.InvariantCulture),
			                                float.Parse(parts[2], CultureInfo.InvariantCulture),
			                                float.Parse(parts[3], CultureInfo.InvariantCulture),
			                                float.Parse(parts[4], CultureInfo.InvariantCulture));
		}
	}
}
