using UnityEngine;

/// <summary>
/// A GUIItem that shows a pressed texture while held and can be disabled. With _CallBack set, a
/// click calls it instead of reporting to the screen.
/// </summary>
public class GUIItemButton : GUIItem
{
	public delegate void clickCallBack();
	public clickCallBack _CallBack;

	public Texture2D _texNormalState;
	public Texture2D _texPressedState;

	private bool mbDisabled;

	public void setDisabled(bool bDisabled)
	{
		mbDisabled = bDisabled;
		if(bDisabled && mbPressed)
		{
			setPressed(false);
		}
	}

	protected override void setPressed(bool bPressed)
	{
		if(mbDisabled && bPressed)
		{
			return;
		}
		base.setPressed(bPressed);

		Texture2D tex = bPressed ? _texPressedState : _texNormalState;
		if(tex != null)
		{
			GetComponent<GUITexture>().texture = tex;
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
