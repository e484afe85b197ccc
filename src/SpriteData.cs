using UnityEngine;

/// <summary>
/// Shows its GameObject as one frame of the sprite atlas, drawn by the sprite manager.
/// </summary>
public class SpriteData : MonoBehaviour
{
	public string mSpriteFrameName;
	public LinkedSpriteManager mSpriteManager;
	public SpriteAtlasDataHandler mSpriteAtlasDataHandler;
	private LinkedSpriteManager.Sprite mSprite = null;

	// A frame missing from the atlas table is logged and the object gets no sprite.
	public void Init()
	{
		Rect frame;
		if (!mSpriteAtlasDataHandler.getFrame(mSpriteFrameName, out frame))
		{
			Debug.Log("No atlas frame " + mSpriteFrameName);
			return;
		}
		mSprite = mSpriteManager.AddSprite(gameObject, mSpriteFrameName, frame);
	}

	public void removeSprite()
	{
		mSpriteManager.RemoveSprite(mSprite);
		mSprite = null;
	}
}
