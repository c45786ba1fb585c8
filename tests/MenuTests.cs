/*
 * Tests for the menu, bus shop and level list, each driving the scenes with the host's text
 * commands and checking active objects, Texts, PlayerPrefs, printed lines and the loaded scene
 * name. Prefs set before Program.Start or before entering the shop show what each scene reads when
 * it opens. The Menu and Shop prefixes from the Play base class start click commands for the menu
 * and shop scripts.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play {
	/// <summary>
	/// Enters the shop and returns, making one more visit to the main menu.
	/// </summary>
	static void Revisit () {
		Do ("click MainMenuHandler playButtonClicked", Shop + "BackButtoClicked");
	}

	[Fact]
	public void MenuOpensWithAdsMusicSchemeAndStartingCash () {
		Assert.True (Advertisement.IsReady ());
		Assert.True (Playing ());
		Assert.True (Shown ("musicbutton") && Shown ("isTilt") && Shown ("isSteer"));
		Assert.False (Shown ("musicOffButton") || Shown ("isButton"));
		// With no cash stored beforehand the menu leaves 500 in UserCash.
		Assert.Equal (500, PlayerPrefs.GetInt ("UserCash"));
	}

	[Fact]
	public void StoredCashMusicAndSchemeOutliveTheMenu () {
		PlayerPrefs.SetInt ("UserCash", 9000);
		PlayerPrefs.SetInt ("Music", 1);
		PlayerPrefs.SetInt ("Controllers", 0);
		// Start loads MainMenu again so its scripts read the prefs just stored.
		Program.Start ();
		Assert.Equal (9000, PlayerPrefs.GetInt ("UserCash"));
		Assert.False (Playing () || Shown ("musicbutton") || Shown ("isTilt"));
		Assert.True (Shown ("musicOffButton") && Shown ("isSteer"));
	}

	[Fact]
	public void RatePromptOnTheSecondVisitLeadsToTheStore () {
		Assert.False (Shown ("RateusDialogue"));
		Revisit ();
		Assert.True (Shown ("RateusDialogue"));
		// Showing the prompt stores AlreadyRated as 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("AlreadyRated"));
		Do (Menu + "notNowButtonClicked", Menu + "rateAppNowButtonCLicked", Menu + "RateUsButtonClicked", Menu + "MoreAppsClicked");
		Assert.False (Shown ("RateusDialogue"));
		// "rate now" and "rate us" each open the store page, giving 2 requests; "more apps" opens
		// the developer page once.
		Assert.Equal (2, Asked ("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.Equal (1, Asked ("OpenURL https://play.google.com/store/apps/developer?id="));
	}

	[Fact]
	public void RatePromptComesOnEvenVisitsOnlyUntilShown () {
		// Starting from a stored 3, the first menu shows no prompt, the first revisit shows it,
		// and two further visits show nothing, because it was already shown.
		PlayerPrefs.SetInt ("ShowRateDialog", 3);
		Program.Start ();
		Assert.False (Shown ("RateusDialogue"));
		Revisit ();
		Assert.True (Shown ("RateusDialogue"));
		Revisit ();
		Revisit ();
		Assert.False (Shown ("RateusDialogue"));
	}

	[Fact]
	public void ControlSchemeIsStoredAndItsButtonHidden () {
		Do (Menu + "steerOptionCLicked");
		// The scheme codes are 2 for steer, 0 for tilt and 1 for buttons, and the chosen scheme's
		// own button is hidden each time.
		Assert.Equal (2, PlayerPrefs.GetInt ("Controllers"));
		Assert.False (Shown ("isSteer"));
		Do (Menu + "tiltOptionCLicked");
		Assert.Equal (0, PlayerPrefs.GetInt ("Controllers"));
		Assert.False (Shown ("isTilt"));
		Do (Menu + "buttonoptionCLicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("Controllers"));
		Assert.False (Shown ("isButton"));
		Assert.True (Shown ("isTilt") && Shown ("isSteer"));
	}

	[Fact]
	public void MusicToggleIsStoredAndFollowedByTheShop () {
		Do (Menu + "musicPlayButtonClicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));
		Assert.False (Playing () || Shown ("musicbutton"));
		ToShop ();
		Assert.False (Playing ());
		Do (Shop + "BackButtoClicked");
		// Clearing the printed lines makes Asked below count only requests made after this point.
		Engine.Printed.Clear ();
		Do (Menu + "musicOffButtonClicked");
		Assert.Equal (0, PlayerPrefs.GetInt ("Music"));
		Assert.True (Playing () && Shown ("musicbutton"));
		Assert.Equal (1, Asked ("Interstitial"));
	}

	[Fact]
	public void SettingsOpenAndTheirCrossClosesWithAnInterstitial () {
		Do (Menu + "settingButtonClicked");
		Assert.True (Shown ("settingMenu"));
		Do (Menu + "crossButtonClicked");
		Assert.False (Shown ("settingMenu"));
		Assert.Equal (1, Asked ("Interstitial"));
	}

	[Fact]
	public void BackKeyAsksToExit () {
		Do ("key Escape");
		Assert.True (Shown ("ExitDialogue"));
		Assert.Equal (1, Asked ("Interstitial"));
		Do (Menu + "NoButtoonClicked", "wait 0.1");
		Assert.False (Shown ("ExitDialogue"));
		Do ("key Escape", Menu + "YesButtonClicked");
		// Application.Quit sets Engine.quit, which ends the read loop in Program.Main.
		Assert.True (Engine.quit);
	}

	[Theory]
	[InlineData ("BsicFlowScriptHandler")]
	[InlineData ("MainMenuHandler")]
	public void PlayOpensTheShop (string script) {
		Do ("click " + script + " playButtonClicked");
		Assert.Equal ("Bus Selection", Application.loadedLevelName);
	}

	[Fact]
	public void ShopOpensWithMusicAdsOwnedBusesCashAndTime () {
		PlayerPrefs.SetInt ("Music", 1);
		PlayerPrefs.SetInt ("totalLevels", 5);
		// timeScale is zeroed before entering to show that the shop sets it back to 1.
		Time.timeScale = 0;
		ToShop ();
		Assert.False (Playing ());
		Assert.True (Shown ("videoButton"));
		// With 5 levels stored bus 2 counts as owned and bus 3 does not.
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus2Status"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus3Status"));
		// The cash text carries a trailing space.
		Assert.Equal ("500 ", Text ("userCashText"));
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void BrowsingSwapsBusesAndShowsEachOnesButtons () {
		PlayerPrefs.SetInt ("totalLevels", 4);
		ToShop (1);
		Assert.True (Shown ("bus2") && Shown ("bus2Info") && Shown ("selectbutton") && Shown ("rightButton"));
		Assert.False (Shown ("bus1") || Shown ("bus1Info") || Shown ("Locked") || Shown ("busesStatus0"));
		Do (Shop + "leftButtonClicked");
		Assert.True (Shown ("Locked") && Shown ("busesStatus1"));
		Assert.False (Shown ("selectbutton") || Shown ("bus2"));
		Do (Shop + "leftButtonClicked");
		Assert.True (Shown ("bus4") && Shown ("buyButton") && Shown ("busesStatus2"));
		Assert.False (Shown ("leftButton") || Shown ("busesStatus1"));
		Do (Shop + "rightButtonClicked", Shop + "rightButtonClicked", Shop + "rightButtonClicked");
		Assert.True (Shown ("bus1") && Shown ("selectbutton") && Shown ("leftButton"));
		// Left steps up to higher-numbered buses and right steps down; the left button hides at
		// bus 4 and the right button at bus 1.
		Assert.False (Shown ("rightButton") || Shown ("Locked") || Shown ("bus4") || Shown ("buyButton"));
	}

	[Fact]
	public void BuyingBusFourTakesItsPriceAndOwnsIt () {
		PlayerPrefs.SetInt ("UserCash", 9000);
		ToShop (3);
		Do (Shop + "buyButtonClicked");
		Assert.True (Shown ("buyDialogue"));
		Do (Shop + "NoButtonClickedBuyDialog");
		Assert.False (Shown ("buyDialogue"));
		Assert.True (Shown ("Locked") && Shown ("rightButton"));
		Do (Shop + "buyButtonClicked", Shop + "YesButtonClickedBuyDialog");
		Assert.Equal (1, PlayerPrefs.GetInt ("Bus4Status"));
		// 9000 minus bus 4's price of 8000 leaves 1000.
		Assert.Equal (1000, PlayerPrefs.GetInt ("UserCash"));
		Assert.Equal ("1000 ", Text ("userCashText"));
		Assert.True (Shown ("selectbutton") && Shown ("rightButton"));
		Assert.False (Shown ("buyDialogue") || Shown ("buyButton") || Shown ("Locked") || Shown ("busesStatus2"));
	}

	[Fact]
	public void TooLittleCashOpensTheNotEnoughDialog () {
		ToShop (3);
		Do (Shop + "buyButtonClicked");
		Assert.True (Shown ("NotEnoughCashDialog"));
		Assert.False (Shown ("buyDialogue"));
		Do (Shop + "OkButtonNotEnoughCash");
		Assert.False (Shown ("NotEnoughCashDialog"));
		Assert.True (Shown ("Locked") && Shown ("rightButton"));
		// The default 500 is short of the 8000 price, so ownership is not stored.
		Assert.Equal (0, PlayerPrefs.GetInt ("Bus4Status"));
	}

	[Fact]
	public void SelectingBusOneOpensTheLevelList () {
		ToShop ();
		Do (Shop + "SelectButtonClicked");
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedBus"));
		Assert.Equal ("LevelSlection", Application.loadedLevelName);
	}

	[Fact]
	public void SelectingALockedBusOpensTheBuyFlowInstead () {
		ToShop (1);
		Do (Shop + "SelectButtonClicked");
		Assert.Equal ("Bus Selection", Application.loadedLevelName);
		// With 500 cash, selecting bus 2, priced 3000, opens the not-enough-cash dialog instead of
		// the level list.
		Assert.True (Shown ("NotEnoughCashDialog"));
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedBus"));
	}

	[Fact]
	public void VideoButtonAsksForAnAd () {
		ToShop ();
		Do (Shop + "ShowAd");
		Assert.Equal (1, Asked ("Video ad"));
	}

	[Fact]
	public void ShopBackShowsAnInterstitialAndTheMenu () {
		ToShop ();
		Do (Shop + "BackButtoClicked");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Asked ("Interstitial"));
	}

	[Fact]
	public void LevelListOpensTheLevelsWon () {
		PlayerPrefs.SetInt ("Music", 1);
		PlayerPrefs.SetInt ("totalLevels", 3);
		ToShop ();
		Do (Shop + "SelectButtonClicked");
		Assert.False (Playing ());
		Assert.False (Shown ("locks0") || Shown ("locks2"));
		// With 3 levels won, locks0 to locks2 are hidden and the rest stay shown.
		Assert.True (Shown ("locks3") && Shown ("locks9"));
	}

	[Fact]
	public void LevelButtonStoresTheLevelAndLoadsLevel1 () {
		ToShop ();
		Do (Shop + "SelectButtonClicked");
		Assert.False (Shown ("locks0"));
		Assert.True (Shown ("locks1"));
		// Engine.Call converts the int 2 to the method's parameter type. The load waits for the
		// next frame's end, so Loading can be checked as enabled before the Frame call.
		GameObject.Find ("LevelHandlerScript").SendMessage ("levelButtonClicked", 2);
		Assert.True (GameObject.Find ("Loading").GetComponent<Image> ().enabled);
		Engine.Frame (Program.Step);
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelListBackShowsAnInterstitialAndTheShop () {
		ToShop ();
		Do (Shop + "SelectButtonClicked", "click LevelHandlerScript backButtonClicked");
		Assert.Equal ("Bus Selection", Application.loadedLevelName);
		Assert.Equal (1, Asked ("Interstitial"));
	}
}
