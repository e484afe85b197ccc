using UnityEngine;

/// <summary>
/// A clickable GUITexture. A press and a release both inside it report the item to its screen.
/// </summary>
public class GUIItem : MonoBehaviour
{
	// Set by the screen's Init; stays null for items instantiated on their own.
	internal GUIItemsManager mobjScreen;

	protected bool mbPressed;

	protected void Update()
	{
		if(Input.GetMouseButtonDown(0) && isUnderPointer())
		{
			setPressed(true);
		}

		if(Input.GetMouseButtonUp(0) && mbPressed)
		{
			setPressed(false);
			if(isUnderPointer())
			{
				onClicked();
			}
		}
	}

	private bool isUnderPointer()
	{
		return GetComponent<GUITexture>().HitTest(Input.mousePosition);
	}

	protected virtual void setPressed(bool bPressed)
	{
		mbPressed = bPressed;
	}

	protected virtual void onClicked()
	{
		if(mobjScreen != null)
		{
			mobjScreen.OnSelectedEvent(this);
		}
	}
}
