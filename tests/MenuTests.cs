/*
 * These tests drive the menu controller through the harness. Each test first calls StartAtMenu or
 * StartGame. It then sends message names to the MenuMainLoop object or sets that controller's
 * public fields directly, and checks the result in PlayerPrefs keys, widget state and the call
 * list kept by EngineHost. Store purchases are simulated by raising IABAndroidManager events or by
 * calling the cancelled handler directly. The shop tests therefore build their sunga balance from
 * those events before buying anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Returns the MenuMainLoop component on the object of the same name, so tests can read and
	/// write its fields directly.
	/// </summary>
	static MenuMainLoop Menu()
	{
		return Harness.Get<MenuMainLoop>("MenuMainLoop");
	}

	/// <summary>
	/// Sends a message with no argument. Handlers that take a value, such as ShopBuyItemClicked,
	/// are sent through Harness.Find with the item index instead.
	/// </summary>
	static void Send(string method)
	{
		Harness.Find("MenuMainLoop").SendMessage(method);
	}

	[Fact]
	public void Job01_LoadingStoresTheEditionLoadsTheBundlesAndLightsTheSymbols()
	{
		Harness.StartAtMenu();
		// The comparison is on the exact sequence, so adding, dropping or reordering any scene
		// fails the test.
		Assert.Equal(new[] { "MenuBundle1Scene", "MenuBundle2Scene", "AssassinWaterBundle", "SafariAreaBundle1", "IceAgeAreaBundle1", "MenuBundle3Scene", "AssassinDinoTrees1Bundle", "AssassinDinoTrees2Bundle", "AssassinDinoAreaBundle", "AssassinMenuScene" }, EngineHost.LoadedScenes);
		// Every other edition and game flag must exist and be 0. The flag name is carried in the
		// tuple so that a failure shows which key was wrong.
		foreach (string flag in new[] { "StreamVersion", "KindleVersion", "IpadVersion", "IphoneVersion", "FreeVersion", "MacVersion", "AndroidVersion", "IceAgeGame", "Safari2Game", "Dino2Game", "TrophyHuntGame", "DinoSafariGame", "Safari4x4Game" })
		Assert.Equal((flag, true, 0), (flag, PlayerPrefs.HasKey(flag), PlayerPrefs.GetInt(flag)));
		// Only the PC and Assassin flags are 1. The shop prices and button sets checked below
		// depend on this combination.
		Assert.Equal(1, PlayerPrefs.GetInt("PCVersion"));
		Assert.Equal(1, PlayerPrefs.GetInt("AssassinGame"));
		// Symbol 0 stays transparent while symbols 1 to 11 are fully opaque.
		for (int i = 0; i < 12; i++) Assert.Equal(i == 0 ? 0 : 1, Harness.Get<UISprite>("LoadingSymbol" + i).color.a);
		Assert.Equal((768, 1024, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.False(Harness.Find("GameCenterObj").activeSelf);
		Assert.False(Harness.Find("IOSIADManagerObj").activeSelf);
		// Ads are hidden only after a paid sunga pack arrives with the Android and free flags on,
		// as Job05 shows.
		Assert.DoesNotContain("CallStatic:HideAds", EngineHost.Calls);
	}

	[Fact]
	public void Job02_MenuStartReadsFirstRunPrefsDropsTheLoadingScreenAndShowsDesktopButtons()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		// On a fresh start music is on, playing and checked. The default sensitivity of 0.275 is
		// both saved and shown on the slider.
		Assert.True(menu.MusicOn && menu.MusicTheme.isPlaying && menu.MusicCheckbox.isChecked);
		Assert.Equal(0.275f, PlayerPrefs.GetFloat("ControlsSlider"));
		Assert.Equal(0.275f, menu.SensitivitySliderUI.sliderValue);
		// HavePlayedBefore is written as 5 after the first start, the same value later seen in
		// HaveBoughtSungas and the build flags.
		Assert.Equal(5, PlayerPrefs.GetInt("HavePlayedBefore"));
		Assert.True(menu.DesktopPlayButtonObj.activeSelf && menu.DesktopQuitButtonObj.activeSelf);
		Assert.False(menu.AndroidPlayButtonObj.activeSelf);
		Assert.True(menu.NoQualityObj.activeSelf);
		// After 61 frames both loading objects are gone, so Find returns null for them.
		EngineHost.Frames(61);
		Assert.Null(Harness.Find("LoadingMainLoop"));
		Assert.Null(Harness.Find("GUI Loading View"));
		// Changing the edition fields at runtime and opening the scroll swaps the button set
		// within one frame.
		menu.PCVersion = false;
		menu.IosVersion = true;
		menu.ScrollOpen = true;
		EngineHost.Frame();
		Assert.True(menu.IosPlayButtonObj.activeSelf && menu.MenuAwardsButtonObj.activeSelf && menu.MenuLeaderButtonObj.activeSelf);
		Assert.False(menu.DesktopPlayButtonObj.activeSelf);
	}

	[Fact]
	public void Job03_OptionsSaveMusicGyroInvertYAndAFlooredSensitivity()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		Send("MoreClicked");
		Assert.True(menu.MoreUIObj.activeSelf);
		// On the PC edition the gyro checkbox stays hidden, yet its handler still saves the state.
		Assert.False(menu.GyroCheckboxObj.activeSelf);
		menu.MusicCheckbox.isChecked = false;
		Send("MusicClicked");
		menu.GyroCheckbox.isChecked = true;
		Send("GyroClicked");
		menu.InvertYCheckbox.isChecked = true;
		Send("InvertYClicked");
		// A value below the minimum is raised by OnSliderChange. For example, 0.01 becomes 0.05 on
		// the slider and in ControlsSlider after closing.
		menu.SensitivitySliderUI.sliderValue = 0.01f;
		Send("OnSliderChange");
		Assert.Equal(0.05f, menu.SensitivitySliderUI.sliderValue);
		// Closing saves each checkbox as a 0 or 1 int and returns to the menu screen.
		Send("MoreClosed");
		Assert.Equal((0, 1, 1), (PlayerPrefs.GetInt("ControlsMusicOn"), PlayerPrefs.GetInt("ControlsGyroOn"), PlayerPrefs.GetInt("ControlsInvertYOn")));
		Assert.Equal(0.05f, PlayerPrefs.GetFloat("ControlsSlider"));
		Assert.False(menu.MoreUIObj.activeSelf);
		Assert.True(menu.MenuScreen);
	}

	[Fact]
	public void Job04_UpgradeShopBuysAnAffordableItemWithSungas()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		// Slot 0 counts as bought (value 2) on a fresh start, while other slots start at 0.
		Assert.Equal(2, PlayerPrefs.GetInt("ShopSQBought0"));
		// The satchel product credits 20 sungas, which becomes the starting balance for this
		// purchase.
		IABAndroidManager.RaisePurchaseSucceeded("satchel.20.sungas");
		Send("UpgradeItemsClicked");
		Assert.True(menu.ShopSQAllItemsObj.activeSelf);
		// Item 3 costs 15 on the PC edition. Rules_ShopPricesFollowTheEdition shows the same item
		// at 30 once FreeVersion is set.
		Assert.Equal("15", menu.ShopSQSungaPaidLabel[3].text);
		Harness.Find("MenuMainLoop").SendMessage("ShopBuyItemClicked", 3);
		Assert.True(menu.ShopConfirmObj.activeSelf);
		Assert.Equal("15", menu.ShopBuyAmountLabel.text);
		// Confirming spends 15 of the 20 sungas, leaving 5. It marks slot 3 bought as 2 and
		// refreshes the shop balance label.
		Send("ClickedBuyYesButton");
		Assert.Equal(2, PlayerPrefs.GetInt("ShopSQBought3"));
		Assert.Equal(5, PlayerPrefs.GetInt("SungaAmount"));
		Assert.Equal("5", menu.ShopSungaAmount.text);
		Assert.False(menu.ShopConfirmObj.activeSelf);
	}

	[Fact]
	public void Job05_SungaPackPurchaseFailsUnpaidAndOnlyASucceededEventPays()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		Send("UpgradeItemsClicked");
		Send("ClickedSungaShopButton");
		Assert.True(menu.SungaShopAllItemsObj.activeSelf);
		// Choosing the chest pack checks billing availability first, then opens the confirm panel
		// with choice 3 shown.
		Send("ShopChestItemClicked");
		Assert.Contains("startCheckBillingAvailableRequest", EngineHost.Calls);
		Assert.True(menu.ShopConfirmObj.activeSelf && menu.SungaShopBuyChoiceObj[3].activeSelf);
		// With no store reply the attempt ends in the failed alert, never the cancelled one, and
		// no sungas are credited.
		Send("ClickedBuyYesButton");
		Assert.Contains("purchaseProduct:chest.100.sungas", EngineHost.Calls);
		Assert.Contains("showAlert:Purchase Failed:Please try again.  You was not charged.", EngineHost.Calls);
		Assert.DoesNotContain(EngineHost.Calls, c => c.StartsWith("showAlert:Purchase Cancelled"));
		Assert.Equal(0, PlayerPrefs.GetInt("SungaAmount"));
		// Both flags are set before the success event so that it also removes ads and calls
		// HideAds. The call list is cleared so only calls made by this event are checked.
		menu.AndroidVersion = menu.FreeVersion = true;
		EngineHost.Calls.Clear();
		// The chest pays 100 sungas, records HaveBoughtSungas as 5 and updates the shop label.
		IABAndroidManager.RaisePurchaseSucceeded("chest.100.sungas");
		Assert.Equal(100, PlayerPrefs.GetInt("SungaAmount"));
		Assert.Equal(5, PlayerPrefs.GetInt("HaveBoughtSungas"));
		Assert.Equal("100", menu.ShopSungaAmount.text);
		Assert.True(menu.AdRemove);
		Assert.Contains("CallStatic:HideAds", EngineHost.Calls);
	}

	[Fact]
	public void Job06_PlayLoadsTheGameAndStartsAQuest()
	{
		// StartGame passes the menu, loads AssassinScene, opens a kill quest and clears
		// MenuScreen.
		Harness.StartGame();
		Assert.Contains("AssassinScene", EngineHost.LoadedScenes);
		Assert.Equal("Quest : Kill", Harness.Get<Quest>("Quest").AnimalQuestTitleLabel.text);
		Assert.False(Harness.Get<MenuMainLoop>("MenuMainLoop").MenuScreen);
	}

	[Fact]
	public void Job07_BackToTheMenuCountsPlaysAndAsksOnceForARatingAfterTen()
	{
		Harness.StartGame();
		MenuMainLoop menu = Menu();
		// The menu is returned to eleven times. Each return adds one to RateMePlayCount, and only
		// the tenth asks for a review.
		for (int play = 1; play <= 11; play++)
		{
			Harness.Find("MainLoop").SendMessage("GameFadeOut");
			EngineHost.Frames(40);
			Assert.True(menu.MenuScreen);
			Assert.True(Harness.Find("Menu UI").activeSelf);
			Assert.Equal(play, PlayerPrefs.GetInt("RateMePlayCount"));
			// The count is over the whole call list, so staying at 1 on the eleventh play proves
			// no second request; HasRated ends as 1.
			Assert.Equal(play < 10 ? 0 : 1, EngineHost.Calls.Count(c => c == "askForReviewNow"));
		}
		Assert.Equal(1, PlayerPrefs.GetInt("HasRated"));
	}

	[Fact]
	public void Job08_MenuExtrasFadeTheMusicQuitOpenTheListAndGameCenterOnIosOnly()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		menu.MusicCheckbox.isChecked = false;
		Send("MusicClicked");
		// Unchecking music fades the theme out, and after 60 frames it has stopped playing.
		EngineHost.Frames(60);
		Assert.False(menu.MusicTheme.isPlaying);
		menu.MusicCheckbox.isChecked = true;
		Send("MusicClicked");
		EngineHost.Frames(60);
		// Checking it again restarts the theme and fades it back to a volume of at least 0.7
		// within 60 frames.
		Assert.True(menu.MusicTheme.isPlaying && menu.MusicTheme.volume >= 0.7f);
		Send("DesktopQuitClicked");
		Send("GamesListClicked");
		Send("AwardsClicked");
		Send("LeaderClicked");
		// On the PC edition only quit and the games list make calls; the awards and leaderboard
		// clicks produce no show calls at all.
		Assert.Equal(new[] { "Quit", "OpenURL:http://games.example" }, EngineHost.Calls.Where(c => c == "Quit" || c.StartsWith("OpenURL") || c.StartsWith("show")));
		menu.IosVersion = true;
		Send("AwardsClicked");
		Send("LeaderClicked");
		// Because the first pair made no show calls, both calls here come from the clicks after
		// IosVersion was set.
		Assert.Equal(new[] { "showAchievements", "showLeaderboardWithTimeScope:AllTime" }, EngineHost.Calls.Where(c => c.StartsWith("show")));
	}

	[Fact]
	public void Rules_ShopPricesFollowTheEdition()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		Send("UpgradeItemsClicked");
		Assert.Equal("15", menu.ShopSQSungaPaidLabel[3].text);
		menu.FreeVersion = true;
		// After the edition change the shop is left and reopened, and item 3 then reads 30 instead
		// of 15.
		Send("ClickedBackButton");
		Send("UpgradeItemsClicked");
		Assert.Equal("30", menu.ShopSQSungaPaidLabel[3].text);
	}

	[Fact]
	public void Rules_NoAndBackStepOutOfTheShopsOneLevelAtATime()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		Send("UpgradeItemsClicked");
		Send("ClickedSungaShopButton");
		Send("ShopShedItemClicked");
		// Answering no closes both the confirm panel and the shed choice at index 6 but stays
		// inside the sunga shop.
		Send("ClickedBuyNoButton");
		Assert.False(menu.ShopConfirmObj.activeSelf || menu.SungaShopBuyChoiceObj[6].activeSelf);
		Assert.True(menu.SungaShopAllItemsObj.activeSelf);
		// Each back press goes up exactly one level. From the sunga shop it also stops the billing
		// service; from the upgrade shop it returns to the visible menu.
		Send("ClickedBackButton");
		Assert.Contains("stopBillingService", EngineHost.Calls);
		Assert.True(menu.ShopSQAllItemsObj.activeSelf);
		Assert.False(menu.SungaShopAllItemsObj.activeSelf);
		Send("ClickedBackButton");
		Assert.False(menu.ShopSQAllItemsObj.activeSelf);
		Assert.True(menu.MenuScreen && Harness.Find("Menu UI").activeSelf);
	}

	[Fact]
	public void Rules_CancelledOrUnknownPurchasesPayNothing()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		// The cancelled handler is called directly and must show the cancelled alert text.
		menu.purchaseCancelledEvent("wagon.1000.sungas");
		Assert.Contains("showAlert:Purchase Cancelled:Please try again.  You was not charged.", EngineHost.Calls);
		// A success event for this product id credits nothing: the balance, HaveBoughtSungas and
		// the menu label all stay 0.
		IABAndroidManager.RaisePurchaseSucceeded("crate.500.sungas");
		Assert.Equal(0, PlayerPrefs.GetInt("SungaAmount"));
		Assert.Equal(0, PlayerPrefs.GetInt("HaveBoughtSungas"));
		Assert.Equal("0", menu.MenuSungaAmount.text);
	}

	[Fact]
	public void Mistake_UnaffordableShopItemAsksNoConfirmation()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		Send("UpgradeItemsClicked");
		// Item 4 costs more than the empty balance, so the click opens no confirm panel and the
		// slot stays unbought.
		Harness.Find("MenuMainLoop").SendMessage("ShopBuyItemClicked", 4);
		Assert.False(menu.ShopConfirmObj.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("ShopSQBought4"));
	}

	[Fact]
	public void Mistake_BoughtShopItemAsksNoConfirmation()
	{
		Harness.StartAtMenu();
		MenuMainLoop menu = Menu();
		IABAndroidManager.RaisePurchaseSucceeded("satchel.20.sungas");
		Send("UpgradeItemsClicked");
		// Item 2 is bought from 20 sungas, leaving 10. A second click on the now-bought item
		// neither reopens the confirm panel nor charges again.
		Harness.Find("MenuMainLoop").SendMessage("ShopBuyItemClicked", 2);
		Send("ClickedBuyYesButton");
		Harness.Find("MenuMainLoop").SendMessage("ShopBuyItemClicked", 2);
		Assert.False(menu.ShopConfirmObj.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("SungaAmount"));
	}
}
