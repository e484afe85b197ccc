// Stands in for LinkedSpriteManager, the renderer that draws many atlas sprites in one mesh.
// Nothing is drawn: it keeps the sprites it is given and drops removed ones, so the host can
// print which frame each object shows.
using System.Collections.Generic;
using UnityEngine;

public class LinkedSpriteManager : MonoBehaviour
{
	public class Sprite
	{
		public GameObject client;
		public string frameName;
		public Rect frame;
	}

	private List<Sprite> mlstSprites = new List<Sprite>();

	// Live sprites, oldest first.
	public IList<Sprite> Sprites
	{
		get { return mlstSprites.AsReadOnly(); }
	}

	public Sprite AddSprite(GameObject client, string frameName, Rect frame)
	{
		Sprite sprite = new Sprite();
		sprite.client = client;
		sprite.frameName = frameName;
		sprite.frame = frame;
		mlstSprites.Add(sprite);
		return sprite;
	}

	// A sprite not held (or null) is ignored.
	public void RemoveSprite(Sprite sprite)
	{
		mlstSprites.Remove(sprite);
	}
}
