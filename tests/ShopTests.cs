/*
 * Checks the energy and cash shops, the "want honey" and "want cash" pop-ups, rating, ad removal
 * and achievements by clicking buttons and reading PlayerPrefs, on-screen labels and
 * NativePlatform.Log. Native store, ad and rating calls are logged by NativePlatform, and they
 * succeed only when a test sets an answer with SetAnswer first. The tests rely on a starting state
 * of 5 lives and 500 coins.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Theory]
	[InlineData("HooneyPlusBtn", "lifeRemain", 5)]
	[InlineData("DollarPlusBtn", "moneyRemain", 500)]
	public void UnpaidPacksGrantNothing(string opener, string key, int start)
	{
		OpenShop(opener);
		foreach (string pack in new[] { "ShopBtnOne", "ShopBtnTwo", "ShopBtnThree" })
		{
			Click(pack);
		}
		Wait(0.5f);
		// Each pack click asks the store once, and with no answer set none of them is granted.
		Assert.Equal(3, NativePlatform.Log.Count(l => l.StartsWith("InAppConsumable")));
		Assert.Equal(start, PlayerPrefs.GetInt(key));
		Assert.Equal(0, PlayerPrefs.GetInt("purchased"));
	}

	[Theory]
	[InlineData("HooneyPlusBtn", "ShopBtnOne", "lifeRemain", 5, 10)]
	[InlineData("HooneyPlusBtn", "ShopBtnTwo", "lifeRemain", 5, 25)]
	[InlineData("HooneyPlusBtn", "ShopBtnThree", "lifeRemain", 5, 60)]
	[InlineData("DollarPlusBtn", "ShopBtnOne", "moneyRemain", 500, 5000)]
	[InlineData("DollarPlusBtn", "ShopBtnTwo", "moneyRemain", 500, 18000)]
	[InlineData("DollarPlusBtn", "ShopBtnThree", "moneyRemain", 500, 40000)]
	public void PaidPackGrantsItsAmount(string opener, string pack, string key, int start, int gain)
	{
		NativePlatform.SetAnswer("InAppConsumable", "true");
		OpenShop(opener);
		Click(pack);
		Wait(0.1f);
		Assert.Equal(start + gain, PlayerPrefs.GetInt(key));
		// The label name is the key with its first letter upper-cased: "lifeRemain" becomes
		// "LifeRemain".
		Assert.Equal((start + gain).ToString(), Label(char.ToUpper(key[0]) + key.Substring(1)));
		Assert.Equal(1, PlayerPrefs.GetInt("purchased"));
	}

	[Fact]
	public void EnergyShopVideoGivesOneLifeAFrameLater()
	{
		OpenShop("HooneyPlusBtn");
		Click("WatchVideoBtn");
		// The life is not granted in the click frame itself, only on the next frame.
		Assert.Equal(5, PlayerPrefs.GetInt("lifeRemain"));
		Host.Run(1);
		Assert.Equal(6, PlayerPrefs.GetInt("lifeRemain"));
		Assert.Equal("6", Label("LifeRemain"));
	}

	[Fact]
	public void CashShopVideoGives200Coins()
	{
		OpenShop("DollarPlusBtn");
		Click("WatchVideoBtn");
		Wait(0.1f);
		Assert.Equal(700, PlayerPrefs.GetInt("moneyRemain"));
		Assert.Equal("700", Label("MoneyRemain"));
	}

	[Theory]
	[InlineData("HooneyPlusBtn", false, false, "MainMenuBtnHandlerFirst")]
	[InlineData("HooneyPlusBtn", true, true, "MainMenuBtnHandlerSecond")]
	[InlineData("DollarPlusBtn", false, true, "MainMenuBtnHandlerFirst")]
	[InlineData("DollarPlusBtn", true, false, "MainMenuBtnHandlerSecond")]
	public void BackReturnsToTheOpener(string opener, bool fromSecondMenu, bool byKey, string expected)
	{
		if (fromSecondMenu)
		{
			OpenSecondMenu();
		}
		OpenShop(opener);
		if (byKey)
		{
			Host.Key(KeyCode.Escape);
		}
		else
		{
			Click("BackBtn");
		}
		Wait(1);
		Assert.Equal(expected, Screen());
		// The screen must be Settled as well, so the back transition has fully finished.
		Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, Host.CurrentScreen().meState);
	}

	[Fact]
	public void FifteenVideosDisableTheVideoButton()
	{
		OpenShop("HooneyPlusBtn");
		// The sixteenth click does nothing: fifteen videos give 5 + 15 = 20 lives.
		WatchVideos(16);
		Assert.Equal(15, NativePlatform.Log.Count(l => l.StartsWith("Show_Video_Ads")));
		Assert.Equal(20, PlayerPrefs.GetInt("lifeRemain"));
		Assert.Equal(15, PlayerPrefs.GetInt("AdPressCount"));
	}

	[Fact]
	public void ShopOpenedAfterFifteenVideosHasTheButtonDisabled()
	{
		OpenShop("HooneyPlusBtn");
		WatchVideos(15);
		Click("BackBtn");
		Wait(1);
		OpenShop("DollarPlusBtn");
		WatchVideos(1);
		// The limit is shared between shops, so the cash shop's video also grants nothing.
		Assert.Equal(500, PlayerPrefs.GetInt("moneyRemain"));
	}

	[Fact]
	public void PassedVideoWindowNotifiesResetsTheCountAndEnablesTheButton()
	{
		OpenShop("HooneyPlusBtn");
		WatchVideos(15);
		Assert.DoesNotContain(NativePlatform.Log, l => l.StartsWith("Notification"));
		// Moving the stored time a minute into the past makes the video window count as over on
		// the next frame.
		PlayerPrefs.SetString("VideoAdTime", DateTime.Now.AddMinutes(-1).ToString());
		Host.Run(1);
		Assert.Contains(NativePlatform.Log, l => l.StartsWith("Notification 1 in 43200 s"));
		Assert.Equal(0, PlayerPrefs.GetInt("AdPressCount"));
		// The reset also pushes the next window more than 23 hours ahead.
		Assert.True(DateTime.Parse(PlayerPrefs.GetString("VideoAdTime")) > DateTime.Now.AddHours(23));
		WatchVideos(1);
		Assert.Equal(21, PlayerPrefs.GetInt("lifeRemain"));
		Assert.Equal(1, PlayerPrefs.GetInt("AdPressCount"));
	}

	[Theory]
	[InlineData("WantHoneyPopUp", "EnergyShop")]
	[InlineData("WantCashPopUp", "CashShop")]
	public void PopUpGoNowOpensTheShopWhoseBackGoesToTheSecondMenu(string popUp, string shop)
	{
		OpenPopUp(popUp);
		Click("GoNowBtn");
		Wait(1);
		Assert.Equal(shop, Screen());
		Click("BackBtn");
		Wait(1);
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
	}

	[Theory]
	[InlineData("WantHoneyPopUp", false)]
	[InlineData("WantHoneyPopUp", true)]
	[InlineData("WantCashPopUp", false)]
	public void PopUpSkipGoesBackToTheSecondMenu(string popUp, bool byKey)
	{
		OpenPopUp(popUp);
		if (byKey)
		{
			Host.Key(KeyCode.Escape);
		}
		else
		{
			Click("levelUpSkipBtn");
		}
		Wait(1);
		Assert.Equal("MainMenuBtnHandlerSecond", Screen());
	}

	[Theory]
	[InlineData("WantHoneyPopUp", "lifeRemain", 0, 1)]
	[InlineData("WantCashPopUp", "moneyRemain", 100, 300)]
	public void PopUpVideoGivesItsReward(string popUp, string key, int before, int after)
	{
		OpenPopUp(popUp);
		// The pop-up's starting value is the one OpenPopUp wrote, 0 lives or 100 coins.
		Assert.Equal(before, PlayerPrefs.GetInt(key));
		Click("WatchVideo");
		Wait(0.1f);
		Assert.Equal(after, PlayerPrefs.GetInt(key));
		Assert.Equal(after.ToString(), Label(char.ToUpper(key[0]) + key.Substring(1)));
	}

	[Theory]
	[InlineData("WantHoneyPopUp")]
	[InlineData("WantCashPopUp")]
	public void PopUpHelpReturnsToThePopUp(string popUp)
	{
		OpenPopUp(popUp);
		Click("HelpBtn");
		Wait(1);
		Assert.Equal("helpPopUp", Screen());
		Click("BackBtn");
		Wait(1);
		Assert.Equal(popUp, Screen());
	}

	[Theory]
	[InlineData(null, 5, true)]
	[InlineData("true", 15, false)]
	public void RateAppGivesTenLivesOnlyWhenRated(string answer, int lives, bool buttonKept)
	{
		if (answer != null)
		{
			NativePlatform.SetAnswer("RateApplication", answer);
		}
		OpenSecondMenu();
		Click("btnRateApp");
		Wait(0.1f);
		Assert.Contains("RateApplication", NativePlatform.Log);
		Assert.Equal(lives, PlayerPrefs.GetInt("lifeRemain"));
		// Host.Click reports whether the button could still be clicked, so a successful rating
		// removes the button.
		Assert.Equal(buttonKept, Host.Click("btnRateApp"));
	}

	[Theory]
	[InlineData(null, true)]
	[InlineData("true", false)]
	public void RemoveAdsHidesTheButtonOnlyWhenPaid(string answer, bool buttonKept)
	{
		if (answer != null)
		{
			NativePlatform.SetAnswer("InAppNonConsumable", answer);
		}
		OpenSecondMenu();
		Click("RemoveAdds");
		Wait(0.1f);
		Assert.Contains("InAppNonConsumable 0", NativePlatform.Log);
		Assert.Equal(buttonKept, Host.Click("RemoveAdds"));
		Assert.Equal(!buttonKept, NativePlatform.Log.Contains("Hide_Banner_Ads"));
	}

	[Theory]
	[InlineData("TotalFritSlash", 100000, "16")]
	[InlineData("totalMango", 2000, "14")]
	[InlineData("totalHoney", 200, "8")]
	public void RoundEndSendsAnAchievementOnce(string total, int value, string id)
	{
		PlayerPrefs.SetInt(total, value);
		StartRound();
		// Waits long enough for the round to time out and reach game over.
		Wait(95);
		Assert.Equal("GameOverPopUp", Screen());
		Assert.Single(NativePlatform.Log, "Send_Achievement " + id);
		Click("GameOverSkipBtn");
		Wait(2);
		Click("btnPlaySecond");
		Wait(1);
		Click("PauseBtn");
		Wait(1);
		Click("HomeBtn");
		Wait(1);
		// A second round left through pause and home does not send the achievement again.
		Assert.Single(NativePlatform.Log, "Send_Achievement " + id);
	}

	static void OpenShop(string opener)
	{
		// The waits on both sides let the current screen settle before the click and the shop open
		// after it.
		Wait(1);
		Click(opener);
		Wait(1);
	}

	// Lives 0 and Play open the honey pop-up; too few coins for the pumpkin opens the cash pop-up.
	static void OpenPopUp(string popUp)
	{
		if (popUp == "WantHoneyPopUp")
		{
			PlayerPrefs.SetInt("lifeRemain", 0);
			OpenSecondMenu();
		}
		else
		{
			PlayerPrefs.SetInt("moneyRemain", 100);
			OpenSecondMenu();
			Click("PumpkinBtn");
			Wait(1);
		}
		// Fails at once if the setup did not lead to the expected pop-up.
		Assert.Equal(popUp, Screen());
	}

	static void WatchVideos(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Click("WatchVideoBtn");
			Wait(0.1f);
		}
	}

	static string Label(string name)
	{
		// Throws if the cloned label does not exist yet.
		return GameObject.Find(name + "(Clone)").GetComponent<GUIText>().text;
	}
}
