using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstLaunchSavesDefaultsAndShowsTheFirstMenu()
	{
		Wait(1);
		Assert.Equal(5, PlayerPrefs.GetInt("lifeRemain"));
		Assert.Equal(500, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelUp"));
		Assert.Equal("MainMenuBtnHandlerFirst", Screen());
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, Host.CurrentScreen().meState);
		Assert.Equal("5", GameObject.Find("LifeRemain(Clone)").GetComponent<GUIText>().text);
	}
}
