/*
 * Plays whole rounds through Play: each test starts at the main menu, loads the Loading scene,
 * then drives the GameManager with button methods, held keys and Host.Run, checking panels,
 * animator states, PlayerPrefs and printed output. The waits add up from one another: the start
 * panel comes 8 s after loading, the countdown takes about 6 s and the first sequence about 30 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DancingEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuAndLoadingTests
{
	[Fact]
	public void LetsRockStartsTheMenuDancersAndTheSoundAndAdsOutliveLoads()
	{
		Play.Menu();
		var menu = (MenuAction)Object.FindObjectOfType(typeof(MenuAction));
		menu.LetsRock();
		Assert.All(menu.models, m => Assert.True(m.GetComponent<Animator>().enabled));
		Application.LoadLevel("Loading");
		// The menu is destroyed by the load, while the sound manager and the interstitial test
		// object, found again afterwards, survive it.
		Assert.False(menu);
		Assert.NotNull(GameObject.FindGameObjectWithTag("SoundManager"));
		Assert.NotNull(Object.FindObjectOfType(typeof(InterstitialAdTest)));
	}

	[Fact]
	public void LoadingAddsGameplayAndThenHidesItsPanel()
	{
		Play.Menu();
		Application.LoadLevel("Loading");
		// The panel is read before the Loading scene runs a frame. It still shows after the first
		// frame and is hidden after the second, by which time a GameManager exists.
		var panel = ((loadingscene)Object.FindObjectOfType(typeof(loadingscene))).loadobj;
		Host.Frame();
		Assert.True(panel.activeSelf);
		Host.Frame();
		Assert.False(panel.activeSelf);
		Assert.NotNull(Play.Manager);
	}
}

public class RoundTests
{
	[Fact]
	public void TheSavedLevelAndChosenModelAreSetUpAndTheStartPanelComesAfterEightSeconds()
	{
		Play.Menu();
		// With count 1 and saved level 1, index 1 of both the gameplay levels and the player
		// models must be active, and that model becomes the dancer's main model.
		gameplay.count = 1;
		PlayerPrefs.SetInt("Level", 1);
		Application.LoadLevel("Loading");
		// At 7.5 s the camera is within a unit of the path's third child and the start panel is
		// still hidden. One second later, past 8 s, the panel and the first pop-up show.
		Host.Run(7.5f);
		var gm = Play.Manager;
		var models = gm.GetComponent<ActivePlayers>().playerModels;
		Assert.True(gm.gameplayLevels[1].activeSelf);
		Assert.False(gm.gameplayLevels[0].activeSelf);
		Assert.True(models[1].activeSelf);
		Assert.Same(models[1].transform, gm.player.GetComponent<DancerController>().mainModel);
		Transform last = gm.mainCam.GetComponent<CameraWaypoint>().camWaypoint[0].GetChild(2);
		Assert.True(Vector3.Distance(gm.mainCam.transform.position, last.position) < 1);
		Assert.False(gm.startInfoPanel.activeSelf);
		Host.Run(1);
		Assert.True(gm.startInfoPanel.activeSelf);
		Assert.True(gm.startSeqPopUp1.activeSelf);
	}

	[Fact]
	public void TheCountdownPlaysTheMusicAimsTheLightsAndCountsToDance()
	{
		var gm = Play.Level();
		var music = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
		// Closing the start panel starts the countdown. After 3.7 s it reads 1, and three HUD
		// Sound 6 lines have been printed.
		string heard = Play.Heard(() => { gm.OnCloseInfoStartCountDown(); Host.Run(3.7f); });
		Assert.Same(gm.GetLevelInstance().levelAudioTrack, music.clip);
		Assert.True(music.isPlaying && music.loop);
		var spots = GameObject.FindGameObjectsWithTag("SpotPoint");
		var decorator = gm.GetComponent<SceneDecorator>();
		Assert.Same(spots[0].transform, decorator.playerSpotLight.GetComponent<CamLookAt>().currentTarget);
		Assert.Same(spots[1].transform, decorator.rivalSpotLight.GetComponent<CamLookAt>().currentTarget);
		Assert.Equal("1", gm.CountdownText.text);
		Assert.Equal(3, heard.Split('\n').Count(l => l.Contains("HUD Sound 6")));
		Assert.False(gm.HUD.activeSelf);
		// Another 2.2 s ends the countdown: DANCE !!! is set but hidden, and the HUD is shown.
		Host.Run(2.2f);
		Assert.Equal("DANCE !!!", gm.CountdownText.text);
		Assert.False(gm.CountdownText.gameObject.activeSelf);
		Assert.True(gm.HUD.activeSelf);
	}

	[Fact]
	public void ARightComboScoresAndDancesWhileTheRivalDancesAndScoresEachCombo()
	{
		var gm = Play.Dance();
		var rival = Play.Model(gm.GetLevelInstance().rival[0]);
		Assert.True(gm.danceSequenceFirst.taskPanel.activeSelf);
		Assert.Equal("HipHop", rival.state);
		Assert.Equal("0", gm.scoreUI.rivalScore.text);
		Host.Run(1);
		Assert.True(gm.danceSequenceFirst.timerFillerBar.GetComponent<Image>().fillAmount < 1);
		// Three right taps score 21, show a praise word, switch the player to Salsa and hide the
		// task panel until the next combo.
		Play.TapCombo(gm);
		Assert.Contains(gm.commentText.text, new[] { "NICE", "AWESOME", "AMAZING" });
		Assert.True(gm.commentText.gameObject.activeSelf);
		Assert.Equal("21", gm.scoreUI.playerScore.text);
		Assert.Equal("Salsa", Play.Model(gm.player.gameObject).state);
		Assert.False(gm.danceSequenceFirst.taskPanel.activeSelf);
		// A fourth tap is ignored.
		gm.OnActionSequenceFirst(1);
		Assert.Equal("21", gm.scoreUI.playerScore.text);
		// Within 4.1 s the next combo appears, and the rival has scored 1 and dances Salsa too.
		Host.Run(4.1f);
		Assert.True(gm.danceSequenceFirst.taskPanel.activeSelf);
		Assert.Equal("1", gm.scoreUI.rivalScore.text);
		Assert.Equal("Salsa", rival.state);
	}

	[Fact]
	public void AWrongComboSaysWrongAndFacePalmsForASecond()
	{
		var gm = Play.Dance();
		Play.TapCombo(gm, 1);
		Assert.Equal("WRONG", gm.commentText.text);
		Assert.Equal("FacePalm", Play.Model(gm.player.gameObject).state);
		Assert.Null(gm.scoreUI.playerScore.text);
		Host.Run(1);
		Assert.False(gm.commentText.gameObject.activeSelf);
	}

	[Fact]
	public void AfterSequenceOneTheScoreShotAndTheSecondPopUpLeadToACountdownWithoutTheIntro()
	{
		var gm = Play.Dance();
		// 30 s ends sequence one, and the score panel moves under the main canvas. 6 s later the
		// HUD, start panel and second pop-up show, with sequence one's controls off.
		Host.Run(30);
		Assert.False(gm.HUD.activeSelf);
		Assert.Same(gm.mainCanvas.transform, gm.scorePanel.transform.parent);
		Host.Run(6);
		Assert.True(gm.HUD.activeSelf && gm.startInfoPanel.activeSelf && gm.startSeqPopUp2.activeSelf);
		Assert.False(gm.danceControlUI[0].activeSelf);
		string heard = Play.Heard(() => { gm.OnCloseInfoStartCountDown(); Host.Run(6); });
		Assert.DoesNotContain("Chartboost", heard);
		Assert.True(gm.danceControlUI[1].activeSelf);
	}

	[Fact]
	public void SequenceTwoShowsOneButtonAtATimeAndRestsFiveSecondsAfterButtonsPerAction()
	{
		var gm = Play.Level();
		gm.GetLevelInstance().duration.sequence1Duration = 1;
		gm.OnCloseInfoStartCountDown();
		// 13 s is the 6 s countdown used by Play.Dance, plus the 1 s sequence, plus the 6 s the
		// test above waits for the second pop-up. 5.9 s after closing again, one button shows.
		Host.Run(13);
		gm.OnCloseInfoStartCountDown();
		Host.Run(5.9f);
		var buttons = gm.danceSequenceSecond.randomButtons;
		var shown = buttons.Single(b => b.activeSelf);
		// Buttons are numbered from 1, so the shown button's index plus one is the right tap.
		gm.OnActionSequenceSecond(System.Array.IndexOf(buttons, shown) + 1);
		Assert.Equal("21", gm.scoreUI.playerScore.text);
		Assert.False(shown.activeSelf);
		// The sixth button, 5 s on, is followed by a 5 s rest; a wrong tap hides it too.
		Host.Run(5);
		shown = buttons.Single(b => b.activeSelf);
		// This always names another button. With four buttons and the shown one at index 3, (3 +
		// 1) % 4 + 1 gives 1, not 4, so the score stays 21.
		gm.OnActionSequenceSecond((System.Array.IndexOf(buttons, shown) + 1) % buttons.Length + 1);
		Assert.Equal("21", gm.scoreUI.playerScore.text);
		// The rest is five seconds: no button shows at 4.8 s, and one shows at 5.1 s.
		Host.Run(4.8f);
		Assert.DoesNotContain(buttons, b => b.activeSelf);
		Host.Run(0.3f);
		Assert.Single(buttons, b => b.activeSelf);
	}

	[Fact]
	public void WithAllThreeSequencesARoundTheLeaderWinsEndsOnTheSuccessPanel()
	{
		var gm = Play.Dance();
		// Six right combos score 6 x 21 = 126, the TotalScore saved at the end, so sequences two
		// and three add nothing without taps.
		for (int i = 0; i < 6; i++)
		{
			Play.TapCombo(gm);
			Host.Run(5);
		}
		Host.Run(6);
		gm.OnCloseInfoStartCountDown();
		Host.Run(32);
		Assert.True(gm.danceControlUI[2].activeSelf);
		Host.Run(16);
		Assert.Equal("Idle", Play.Model(gm.player.gameObject).state);
		// 1.5 s after the player idles, the success camera replaces the main canvas. The success
		// panel follows 8 s later.
		Host.Run(1.5f);
		Assert.True(gm.successCam.activeSelf);
		Assert.False(gm.mainCanvas.activeSelf);
		Assert.Equal("CheerKnees", Play.Model(gm.player.gameObject).state);
		Assert.Equal("FailFacePalm", Play.Model(gm.GetLevelInstance().rival[0]).state);
		Host.Run(8);
		Assert.True(gm.successPanel.activeSelf);
		Assert.Equal(126, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void ARoundTheRivalLeadsEndsOnTheFailedPanel()
	{
		var gm = Play.Level();
		var duration = gm.GetLevelInstance().duration;
		// With every sequence cut to 1 s and no taps, the rival, who scores each combo, leads when
		// the round ends.
		duration.sequence1Duration = duration.sequence2Duration = duration.sequence3Duration = 1;
		gm.OnCloseInfoStartCountDown();
		Host.Run(13);
		gm.OnCloseInfoStartCountDown();
		Host.Run(31);
		Assert.True(gm.failedPanel.activeSelf);
		Assert.False(gm.successPanel.activeSelf);
		Assert.Equal("CheerKnees", Play.Model(gm.GetLevelInstance().rival[0]).state);
	}

	[Fact]
	public void EscapeFreezesTheGameUntilThePauseButtonResumesIt()
	{
		Play.Menu();
		Application.LoadLevel("Loading");
		Host.Run(1);
		var gm = Play.Manager;
		// At time scale 0, 20 s of running leaves the start panel hidden. After OnPause resumes, 1
		// + 7.1 s passes the 8 s mark and the panel shows.
		Host.HoldKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(gm.pausePanel.activeSelf);
		Host.Run(20);
		Assert.False(gm.startInfoPanel.activeSelf);
		gm.OnPause();
		Assert.False(gm.pausePanel.activeSelf);
		Host.Run(7.1f);
		Assert.True(gm.startInfoPanel.activeSelf);
	}

	[Fact]
	public void TheFKeyWinsAtOnce()
	{
		var gm = Play.Dance();
		Play.TapCombo(gm);
		// F wins at once, saving the 21 scored so far as TotalScore and stopping time.
		Host.HoldKey(KeyCode.F);
		Host.Frame();
		Assert.True(gm.successPanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(21, PlayerPrefs.GetInt("TotalScore"));
	}
}

public class AfterTheRoundTests
{
	[Fact]
	public void TheNextLevelIsSavedAndTheStoreLoaded()
	{
		var gm = Play.Level();
		Host.HoldKey(KeyCode.F);
		Host.Frame();
		// NextLevel saves the zero-based level plus one, loads the store scene and destroys the
		// manager.
		gm.NextLevel();
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("InAppPurchase", Application.loadedLevelName);
		Assert.True(gameplay.startCrazyLevel);
		Assert.False(gm);
	}

	[Fact]
	public void LevelThreeAsksForARatingThatOpensTheStorePage()
	{
		// Saved level 2 is the third level. Winning it shows the rating panel instead of the
		// success panel, and accepting saves 3.
		var gm = Play.Level(2);
		Host.HoldKey(KeyCode.F);
		Host.Frame();
		Assert.True(gm.rateUsPanel.activeSelf);
		Assert.False(gm.successPanel.activeSelf);
		Assert.Contains("market://details?id=", Play.Heard(() => gm.OnRateUs(true)));
		Assert.Equal(3, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void TheLastLevelSavesNoFurtherLevel()
	{
		// Saved level 9 stays 9, though the store still loads.
		Play.Level(9).OnHideRateUs();
		Assert.Equal(9, PlayerPrefs.GetInt("Level"));
		Assert.Equal("InAppPurchase", Application.loadedLevelName);
	}

	[Fact]
	public void EverySecondFailureOffersAVideoAndWithoutOneTheFailedPanelReturns()
	{
		var gm = Play.Level();
		// A restart reloads through Loading, so Play.Manager is read again to get the new manager.
		// That manager's failure, the second one, offers the skip panel.
		gm.ShowFailed();
		Assert.True(gm.failedPanel.activeSelf);
		Assert.False(gm.skipPanel.activeSelf);
		gm.OnRestart();
		Host.Run(9);
		gm = Play.Manager;
		gm.ShowFailed();
		Assert.True(gm.skipPanel.activeSelf);
		Assert.False(gm.failedPanel.activeSelf);
		// Off Android OnSkip finds no video, and closing that panel returns to the failed panel.
		gm.OnSkip();
		Assert.True(gm.noVideoPanel.activeSelf);
		Assert.False(gm.skipPanel.activeSelf);
		gm.CloseNoVideo();
		Assert.True(gm.failedPanel.activeSelf);
		Assert.False(gm.noVideoPanel.activeSelf);
	}

	[Fact]
	public void AWatchedVideoSkipsToTheNextLevel()
	{
		var gm = Play.Level(0, true);
		// skipCount starts at 1, so this first failure counts as the second. On Android the
		// watched video saves the next level and loads the store.
		gameplay.skipCount = 1;
		gm.ShowFailed();
		gm.OnSkip();
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal("InAppPurchase", Application.loadedLevelName);
	}

	[Fact]
	public void RestartReloadsThroughLoadingWithTheMusicClearedAndExitGoesToTheMenu()
	{
		var gm = Play.Dance();
		var sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>();
		// Restart clears and stops the kept music source. After 9 s in Loading the start panel is
		// back, and OnExit loads the menu and destroys the kept sound object.
		gm.OnRestart();
		Assert.Null(sound.clip);
		Assert.False(sound.isPlaying);
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Run(9);
		Assert.True(Play.Manager.startInfoPanel.activeSelf);
		Play.Manager.OnExit();
		Assert.False(sound);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void OnAndroidTheBannerAndInterstitialsShowThroughTheirServices()
	{
		// On Android, the banner and each interstitial service must print their lines during one
		// level's pause, countdown and restart.
		string heard = Play.Heard(() =>
		{
			var gm = Play.Level(0, true);
			Host.HoldKey(KeyCode.Escape);
			Host.Frame();
			gm.OnPause();
			gm.OnCloseInfoStartCountDown();
			gm.OnRestart();
		});
		Assert.Contains("AdMob banner defaultBanner shown", heard);
		Assert.Contains("Heyzap interstitial shown", heard);
		Assert.Contains("AdMob interstitial shown", heard);
		Assert.Contains("Chartboost interstitial", heard);
		Assert.Contains("Audience Network interstitial shown", heard);
	}
}
