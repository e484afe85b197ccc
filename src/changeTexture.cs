/*
 * Picks one of twelve textures assigned in the Inspector by an exact fruit file name, and sets it
 * as the main texture of this object's renderer material.
 */
using UnityEngine;

/// <summary>
/// Gives the aim indicator the texture of the fruit the bear holds.
/// </summary>
public class changeTexture : MonoBehaviour
{
	public Texture2D _tomato;
	public Texture2D _mango;
	public Texture2D _orange;
	public Texture2D _grapes;
	public Texture2D _leman;
	public Texture2D _apple;
	public Texture2D _woodApple;
	public Texture2D _pumpkin;
	public Texture2D _multicolor;
	public Texture2D _slicer;
	public Texture2D _rowCutter;
	public Texture2D _chainHook;

	// A name not listed leaves the indicator as it is.
	public void setIndicatorColor(string fruitName)
	{
		// A listed name whose texture field was left unassigned also gives null here, so in that
		// case the indicator keeps its texture too.
		Texture2D tex = getIndicatorTexture(fruitName);
		if (tex != null)
		{
			// Renderer.material gives this renderer its own material instance, so other objects
			// that share the material keep their texture.
			GetComponent<Renderer>().material.mainTexture = tex;
		}
	}

	Texture2D getIndicatorTexture(string fruitName)
	{
		// Names are compared exactly and case-sensitively: "Pumpkin.png" matches nothing, since
		// only "pumpkin.png" is listed.
		if (fruitName == "Tomato.png")
		{
			return _tomato;
		}
		else if (fruitName == "Mango.png")
		{
			return _mango;
		}
		else if (fruitName == "Orange.png")
		{
			return _orange;
		}
		else if (fruitName == "Grapes.png")
		{
			return _grapes;
		}
		else if (fruitName == "Leman.png")
		{
			return _leman;
		}
		else if (fruitName == "Apple.png")
		{
			return _apple;
		}
		else if (fruitName == "WoodApple.png")
		{
			return _woodApple;
		}
		else if (fruitName == "pumpkin.png")
		{
			return _pumpkin;
		}
		else if (fruitName == "MultiColor.png")
		{
			return _multicolor;
		}
		else if (fruitName == "slicer.png")
		{
			return _slicer;
		}
		else if (fruitName == "RowCutter.png")
		{
			return _rowCutter;
		}
		else if (fruitName == "chainHook.png")
		{
			return _chainHook;
		}
		return null;
	}
}
