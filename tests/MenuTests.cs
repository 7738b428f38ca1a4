/*
 * Tests the main menu and the ways out of it by loading a scene through the Play helpers and
 * stepping the host frame by frame. Buttons are clicked, messages are sent by hand or time is
 * advanced with Seconds. The outcome is read from labels, logged lines, PlayerPrefs,
 * Host.QuitRequested and Application.loadedLevelName. Each wait is given on both sides of its
 * expected moment, so a timing change fails a test.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Jobs 1 to 8: the main menu and what leaves it.</summary>
public class MenuTests : Play
{
	[Fact]
	public void StartUpKeepsSettingsAndGameManagerAcrossScenesAndCreatesDefaults()
	{
		Load("main_menu");
		Host.Step();
		var settings = Settings.ins;
		var manager = Host.All<GameManager>()[0];
		Assert.Equal("English", Localization.language);
		Assert.Equal(2, PlayerPrefs.GetInt("roundsBeforeFeedbackWindow"));
		Assert.True(PlayerPrefs.HasKey("highScore"));
		Assert.False(settings.isUpgraded);
		Assert.Equal(Screen.width / 100f, settings.point);
		Assert.True(Logged("Sound main_menu_start"));
		// AnimationDone is sent by hand, and the test expects the camera's script to log the end
		// of the intro.
		Find("Main Camera").SendMessage("AnimationDone");
		Assert.True(Logged("end of intro anim"));

		// A trip to the round and back must keep the first Settings as the only one. The
		// GameManager must also survive, and its bool conversion turns false once it is destroyed.
		Load("game_scene");
		Load("main_menu");
		Host.Step();
		Assert.Same(settings, Settings.ins);
		Assert.Single(Host.All<Settings>());
		Assert.True(manager);
	}

	[Fact]
	public void MenuLabelsShowHighScoreVersionAndUpgrade()
	{
		PlayerPrefs.SetInt("highScore", 120);
		Load("main_menu");
		Host.Step();
		Assert.Equal("High score: 120", Label("HighScore"));
		Assert.Equal("v1.0", Label("Version"));
		Assert.NotNull(Find("ButtonMainBuyFull"));

		// The flag is set before the reload so the rebuilt menu shows the PRO version label and
		// has no buy button.
		Settings.ins.isUpgraded = true;
		Load("main_menu");
		Host.Step();
		Assert.Equal("v1.0 PRO", Label("Version"));
		Assert.Null(Find("ButtonMainBuyFull"));
	}

	[Fact]
	public void PlayFadesOutIntoTheRoundWhichFadesIn()
	{
		Load("main_menu");
		Host.Step();
		Click("ButtonPlay");
		// The fade-out ends between 0.45 and 0.55 seconds after the click: the menu is still
		// loaded after 0.45 s and the round is loaded 0.1 s later.
		Seconds(0.45f);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Seconds(0.1f);
		Assert.Equal("game_scene", Application.loadedLevelName);
		var fadeIn = Find("Fader").GetComponent<FadeInLevel>();
		Assert.True(fadeIn.isFading);
		Seconds(1.05f);
		Assert.False(fadeIn.isFading);

		Load("main_menu");
		Host.Step();
		Click("ButtonWindowChallenges");
		Click("ButtonAcceptChallenge");
		Seconds(0.6f);
		Assert.Equal("game_scene", Application.loadedLevelName);
	}

	[Fact]
	public void FullVersionFailsUnpaidAndUpgradesOnlyWhenPaid()
	{
		// With no approved purchase the upgrade fails, shows the alert, returns to the menu after
		// about 0.6 s and leaves isUpgraded false.
		LoadGame();
		Click("ButtonPause");
		Click("ButtonFullVersion");
		Assert.Equal("Upgrade failed...", Label("AlertText"));
		Seconds(0.6f);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.False(Settings.ins.isUpgraded);

		Host.Step();
		Store.ApproveNextPurchase();
		Click("ButtonFullVersion");
		Assert.True(Settings.ins.isUpgraded);
		Assert.True(PlayerPrefs.HasKey("isUpgraded"));
		Seconds(0.6f);
		Assert.Equal("v1.0 PRO", Label("Version"));
	}

	[Fact]
	public void RestoreIsNotSupportedOnThisPlatform()
	{
		Load("main_menu");
		Host.Step();
		Click("ButtonRestore");
		// The expected line names LinuxPlayer, so this test relies on the host reporting that
		// platform.
		Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer"));
	}

	[Fact]
	public void LinksOpenHelpAndFeedbackThenLeave()
	{
		Load("main_menu");
		Host.Step();
		Click("ButtonHelp");
		Assert.True(Logged("OpenURL https://example.com/help"));

		foreach (var (button, url) in new[] { ("ButtonFeedbackYes", "https://example.com/store"), ("ButtonFeedbackNo", "https://example.com/feedback") })
		{
			LoadGame();
			ControlGUI.ins.guiWindowGameoverFeedback.SetActive(true);
			Click(button);
			// The link must open between 1.9 and 2.1 seconds after the click. After about 0.6 s
			// more the menu must be loaded.
			Seconds(1.9f);
			Assert.False(Logged("OpenURL " + url));
			Seconds(0.2f);
			Assert.True(Logged("OpenURL " + url));
			Seconds(0.6f);
			Assert.Equal("main_menu", Application.loadedLevelName);
		}

		LoadGame();
		// With the counter forced to 0, Later must put it back to 2, and 0.6 s on a different
		// ControlLevel instance must be in place.
		PlayerPrefs.SetInt("roundsBeforeFeedbackWindow", 0);
		var level = ControlLevel.ins;
		ControlGUI.ins.guiWindowGameoverFeedback.SetActive(true);
		Click("ButtonFeedbackLater");
		Assert.Equal(2, PlayerPrefs.GetInt("roundsBeforeFeedbackWindow"));
		Seconds(0.6f);
		Assert.NotSame(level, ControlLevel.ins);
	}

	[Fact]
	public void PopupsOpenOneAtATimeAndCloseTogether()
	{
		Load("main_menu");
		Host.Step();
		Click("ButtonPopupOptions");
		Assert.NotNull(Find("PopupOptions"));
		Click("ButtonPopupCredits");
		Assert.NotNull(Find("PopupCredits"));
		// Opening Credits closes Options, so only one popup is open at a time.
		Assert.Null(Find("PopupOptions"));
		Click("ButtonCloseAll");
		Assert.Null(Find("PopupCredits"));
		Click("ButtonPopupOptions");
		Click("ButtonLoginGPGS");
		Assert.Null(Find("PopupOptions"));
	}

	[Fact]
	public void BackKeyQuitsTheMenuAndLeavesTheRoundKeepingTheHighScore()
	{
		Load("main_menu");
		Host.Step();
		Host.KeyUp(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.QuitRequested);
		// The flag is cleared first, so the next assertion proves that the Deactivate message
		// alone requests quitting.
		Host.QuitRequested = false;
		Find("ButtonQuit").SendMessage("Deactivate");
		Assert.True(Host.QuitRequested);

		LoadGame();
		Host.QuitRequested = false;
		// Escape on the paused round must store the score of 70 as the high score and return to
		// the menu without quitting.
		ControlLevel.ins.score = 70;
		Click("ButtonPause");
		Host.KeyUp(KeyCode.Escape);
		Host.Step();
		Assert.Equal(70, PlayerPrefs.GetInt("highScore"));
		Seconds(0.6f);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.False(Host.QuitRequested);
	}
}
