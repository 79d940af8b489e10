/*
 * Tests for the main menu that drive it only through Play. Play.Start wipes PlayerPrefs, sets the
 * rounds pref and optionally the language pref, then boots the program. Play.Run sends typed
 * command lines and returns only what they printed. Play.Get finds a live component by object
 * name. Each test checks that printed output, the stored prefs, Unity settings or panel positions,
 * so every test calls Play.Start first, and test parallelization is disabled because all tests
 * share one output writer and one prefs store.
 */
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Panel state is read from its anchored x: tests expect it below 0 once a panel has opened and
	/// above 8 once it has closed.
	/// </summary>
	static float X(string panel) => Play.Get<RectTransform>(panel).anchoredPosition.x;

	[Fact]
	public void LanguageIsChosenOnceAndCanBeChangedAgain()
	{
		// A null language stores no lang pref, so startup prints the language list.
		Assert.Contains("en: English", Play.Start(null));
		Assert.Contains("Single: Jeden gracz", Play.Run("langsel loadlang pl"));
		// Restart keeps the stored prefs, so the chosen language skips the list and goes straight
		// to the main menu.
		var second = Play.Restart();
		Assert.Contains("scene: mainmenu", second);
		Assert.DoesNotContain("English", second);
		Assert.Contains("en: English", Play.Run("Menu changelang"));
		// Asking to change language stores "none" and shows the list again.
		Assert.Equal("none", PlayerPrefs.GetString("lang"));
	}

	[Fact]
	public void MenuTextsComeInTheChosenLanguage()
	{
		var shown = Play.Start("pl");
		Assert.Contains("Quality: Jakość: Najszybsza", shown);
		Assert.Contains("Difficulty: Poziom: Średni", shown);
		Assert.Contains("Rounds: Punkty do wygranej: 11", shown);
		Play.Run("Menu ShowHelp", "Menu NextHelp");
		var help = Play.Get<Text>("HelpText").text;
		// The help page must contain blank-line breaks and no leftover ".n." sequences.
		Assert.Contains("\r\n\r\n", help);
		Assert.DoesNotContain(".n.", help);
	}

	[Fact]
	public void MissingKeyLeavesAnEmptyLabelAndLogsAnError()
	{
		Play.Start();
		// A missing key gives an empty string rather than an exception, and an error is logged.
		Assert.Equal("", Play.Get<Lang_load>("Lang").getString("no_such_key"));
		Assert.Contains("error: The specified string does not exist: no_such_key", Play.Output);
	}

	[Fact]
	public void OptionsAreStoredOnApplyOnly()
	{
		Play.Start();
		Play.Run("Menu Options", "wait 1");
		Assert.True(X("OptionsPanel") < 0);
		Play.Run("Menu QualityUp", "Menu Close", "wait 1");
		Assert.True(X("OptionsPanel") > 8);
		// Close without Apply leaves the pref unset, so the default of -1 comes back.
		Assert.Equal(-1, PlayerPrefs.GetInt("Graphic", -1));
		var shown = Play.Run("Menu QualityUp", "Menu AAUp", "Menu AAUp", "Menu AAUp", "Menu AAUp", "Menu FPSFalse", "Menu DifDown", "Menu Apply");
		Assert.Contains("AA: Anti-aliasing: 8", shown);
		Assert.Contains("FPS: Frame cap: off", shown);
		Assert.Contains("Difficulty: Difficulty: Easy", shown);
		Assert.Equal(2, PlayerPrefs.GetInt("Graphic"));
		Assert.Equal(2, QualitySettings.GetQualityLevel());
		Assert.Equal(8, QualitySettings.antiAliasing);
		// Turning the frame cap off stores -1 as the target frame rate.
		Assert.Equal(-1, Application.targetFrameRate);
		// One DifDown from the default medium level stores Easy as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("Dif"));
		Assert.Contains("AA: Anti-aliasing: 0", Play.Run("Menu AADown", "Menu AADown", "Menu AADown", "Menu AADown"));
	}

	[Fact]
	public void TargetPointsStepAmongFiveEightAndEleven()
	{
		Play.Start();
		// Rounds start at 11 and RoundUp does not go past it.
		Play.Run("Menu RoundUp");
		Assert.Equal(11, PlayerPrefs.GetInt("rounds"));
		Assert.Equal("Target points: 11", Play.Get<Text>("Rounds").text);
		Assert.Contains("Rounds: Target points: 8", Play.Run("Menu RoundDown"));
		// Two more downs from 8 stay at 5, the floor.
		Play.Run("Menu RoundDown", "Menu RoundDown");
		Assert.Equal(5, PlayerPrefs.GetInt("rounds"));
		Play.Run("Menu RoundUp");
		Assert.Equal(8, PlayerPrefs.GetInt("rounds"));
	}

	[Fact]
	public void GameModeIsChosenAndTheGameOpens()
	{
		Play.Start();
		Assert.Contains("shown: HotSeatInfo", Play.Run("Menu StartTestSeat", "wait 1"));
		Assert.Equal(2, PlayerPrefs.GetInt("gamemode"));
		Assert.True(X("GamePanel") < 0);
		Assert.Contains("hidden: HotSeatInfo", Play.Run("Menu StartTest", "Menu CloseGameSelect", "wait 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("gamemode"));
		Assert.True(X("GamePanel") > 8);
		var shown = Play.Run("Menu loadgame game");
		Assert.Contains("vibrate", shown);
		Assert.Contains("scene: game", shown);
	}

	[Fact]
	public void BallShopBuysWhenCoinsAllowAndSelectsOwnedBalls()
	{
		Play.Start();
		Play.Run("Menu OpenBallsSelect", "wait 1", "Menu LoadBall 2");
		Assert.True(X("BallsPanel") < 0);
		Assert.Equal(0, PlayerPrefs.GetInt("Ball2"));
		// Three presses from zero show 3000, so each adds 1000.
		Assert.Contains("Coins: Coins: 3000", Play.Run("Menu testcoinsadd", "Menu testcoinsadd", "Menu testcoinsadd"));
		var bought = Play.Run("Menu LoadBall 3");
		// Ball 3 costs 200 (3000 to 2800), unlocks and moves the Selected marker to x 3.
		Assert.Contains("Coins: Coins: 2800", bought);
		Assert.Contains("hidden: Lock3", bought);
		Assert.Equal(3, Play.Get<RectTransform>("Selected").anchoredPosition.x);
		Play.Run("Menu LoadBall 12", "Menu LoadBall 2", "Menu LoadBall 3");
		Assert.Equal(0, PlayerPrefs.GetInt("Ball12"));
		// Across these three presses coins drop only by 100 and Ball12 stays unowned. Choosing the
		// owned ball 3 again costs nothing and selects it.
		Assert.Equal(2700, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("Ball3", PlayerPrefs.GetString("SelectedBall"));
		Assert.Equal(3, Play.Get<RectTransform>("Selected").anchoredPosition.x);
	}

	[Fact]
	public void ShopAndHelpPanelsShowAndHide()
	{
		Play.Start();
		Assert.Contains("shown: ShopMenu", Play.Run("Menu ShowShop"));
		Assert.Contains("hidden: ShopMenu", Play.Run("Menu HideShop"));
		Assert.Contains("shown: HelpMenu2", Play.Run("Menu ShowHelp", "Menu NextHelp"));
		Assert.Contains("shown: HelpMenu1", Play.Run("Menu PreviousHelp"));
		Assert.Contains("hidden: HelpMenu", Play.Run("Menu HideHelp"));
	}

	[Fact]
	public void LinksOpenAndExitQuits()
	{
		Play.Start();
		Assert.Contains("open url: https://play.google.com/store/apps/details?id=", Play.Run("Menu rateus"));
		var mail = Play.Run("Menu mail");
		Assert.Contains("open url: mailto:translations@mail.example?subject=", mail);
		Assert.Contains("&body=" + WebUtility.UrlEncode("I want to help with translation to :\r\nSomething About me...."), mail);
		Assert.Contains("quit", Play.Run("Menu Exit"));
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void TiltMovesTheCameraAndTheGlassShines()
	{
		Play.Start();
		var glass = Play.Get<Image>("Glass").color;
		Play.Run("tilt 0.8", "wait 10");
		var cam = Play.Get<Camera>("Camera").transform;
		// A tilt of 0.8 settles the camera at x 0.4, turned slightly to the left.
		Assert.Equal(0.4f, cam.position.x, 3);
		Assert.True(cam.forward.x < 0);
		Assert.NotEqual(glass, Play.Get<Image>("Glass").color);
	}
}
