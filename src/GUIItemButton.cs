using UnityEngine;

/// <summary>
/// A GUIItem that can be disabled and shows _texNormalState when released. With _CallBack set, a
/// click calls it instead of reporting to the screen.
/// </summary>
public class GUIItemButton : GUIItem
{
	public delegate void clickCallBack();
	public clickCallBack _CallBack;

	public Texture2D _texNormalState;

	private bool mbDisabled;

	public void setDisabled(bool bDisabled)
	{
		mbDisabled = bDisabled;
	}

	protected override void setPressed(bool bPressed)
	{
		if(mbDisabled && bPressed)
		{
			return;
		}
		base.setPressed(bPressed);

		if(!bPressed && _texNormalState != null)
		{
			GetComponent<GUITexture>().texture = _texNormalState;
		}
	}

	protected override void onClicked()
	{
		if(_CallBack != null)
		{
			_CallBack();
		}
		else
		{
			base.onClicked();
		}
	}
}
