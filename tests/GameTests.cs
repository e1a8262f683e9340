// Tests of the scripts through the scene that example/ builds and its typed steps.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// the scripts keep static state
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The scripts' static state and the one PlayerPrefs.txt in the working folder carry over between
/// tests, so each test opens with Launch, which rewrites the file before loading.
/// </summary>
public class GameTests {

	/// <summary>
	/// Collects everything written to the console once Launch redirects it, so ad, analytics and
	/// link log lines can be searched.
	/// </summary>
	StringWriter console = new StringWriter ();

	// a launch over these saved preferences; none is a first launch
	mainControl Launch (params string[] saved) {
		// This is written before Example.Load, which drops the cached values, so the scene reads
		// exactly these KEY=number lines. With no arguments the file is empty and no key is set.
		File.WriteAllLines ("PlayerPrefs.txt", saved);
		Console.SetOut (console);
		return Example.Load ();
	}

	// the screen line after the last step
	string Run (params string[] steps) {
		string screen = null;
		foreach (string step in steps) {
			screen = Example.Step (step);
		}
		return screen;
	}

	int Interstitials () {
		// n occurrences split the text into n + 1 pieces: two shown interstitials give 3 pieces
		// and a count of 2.
		return console.ToString ().Split ("interstitial shown").Length - 1;
	}

	bool Standing (GameObject target) {
		return Enumerable.Range (0, target.transform.childCount).All (i => target.transform.GetChild (i).gameObject.activeSelf);
	}

	Button ButtonAt (GameObject panel, int child) {
		return panel.transform.GetChild (child).GetComponent<Button> ();
	}

	// a first launch with mission mn briefed and started
	mainControl Play (int mn) {
		mainControl mc = Launch ();
		// Chooses mission mn, picks gun 2, closes the instruction and mission panels and starts.
		Run ("tap closeOtherMissions " + mn, "tap selectActiveGun 2", "close instrPanel", "close mnPanel", "tap startNow");
		return mc;
	}

	[Fact]
	public void LaunchWritesDefaultsThenRestoresThem () {
		// With an empty file, the launch is expected to write defaults: cont 0, aud 1 and 7 for
		// each of unlock0 to unlock4.
		mainControl mc = Launch ();
		Assert.Equal (0, PlayerPrefs.GetInt ("cont"));
		Assert.False (InputControl.onGravity);
		Assert.True (mc.cross1.gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("aud"));
		Assert.All (Enumerable.Range (0, 5), i => Assert.Equal (7, PlayerPrefs.GetInt ("unlock" + i)));
		Assert.True (mc.guns[0].activeSelf);
		Assert.False (mc.ch1missionPanel.activeSelf || mc.ch2missionPanel.activeSelf);
		Assert.Contains ("Analytics screen: Main Menu", console.ToString ());

		// A second launch over saved values expects them restored. unlock0=0 expects gun button 1
		// open with its lock hidden, while button 2 stays closed.
		mc = Launch ("SCORE=1200", "WEAPONS=3", "MISSIONS5=1", "aud=0", "cont=1", "unlock0=0", "unlock1=7", "unlock2=7", "unlock3=7", "unlock4=7");
		Assert.Equal (1200, mainControl.score);
		Assert.Equal (3, mc.activeWeapon);
		Assert.True (mc.guns[2].activeSelf);
		Assert.Equal (1, mc.msnz[5]);
		Assert.True (AudioListener.pause);
		Assert.True (InputControl.onGravity);
		Assert.True (mc.gunPanel.transform.GetChild (1).GetComponent<Button> ().interactable);
		Assert.False (mc.gunPanel.transform.GetChild (1).GetChild (0).gameObject.activeSelf);
		Assert.False (mc.gunPanel.transform.GetChild (2).GetComponent<Button> ().interactable);
	}

	[Fact]
	public void ChapterAndMissionChoice () {
		mainControl mc = Launch ();
		// Child 2 of a mission is its civilian. Hiding one of its parts first shows that choosing
		// the mission stands it up again.
		GameObject civilian = mc.missions[3].transform.GetChild (2).gameObject;
		civilian.transform.GetChild (0).gameObject.SetActive (false);
		Run ("tap closeOtherMissions 3", "tap missionPanelSelectionButton");
		Assert.Equal (new[] { 3 }, Enumerable.Range (0, 45).Where (i => mc.missions[i].activeSelf));
		Assert.True (Standing (civilian));
		Assert.True (mc.ch1missionPanel.activeSelf);
		Assert.False (mc.visiblebdy.GetComponent<VisibleBody> ().enabled);
		Assert.Contains ("Analytics screen: Playing Mission 3", console.ToString ());

		// Mission 27 is in chapter 2, so choosing it is expected to copy the ch2, wpn2 and plr2
		// positions onto ch1, wpn1 and plr1. Choosing mission 1 then brings back x 1, 2 and 3.
		Run ("tap closeOtherMissions 27", "tap missionPanelSelectionButton");
		Assert.True (mc.missions[27].activeSelf && !mc.missions[3].activeSelf);
		Assert.Equal (new[] { mc.ch2.position, mc.wpn2.position, mc.plr2.position }, new[] { mc.ch1.position, mc.wpn1.position, mc.plr1.position });
		Assert.True (mc.ch2missionPanel.activeSelf && !mc.ch1missionPanel.activeSelf);

		Run ("tap closeOtherMissions 1");
		Assert.Equal (new[] { 1f, 2f, 3f }, new[] { mc.ch1.position.x, mc.wpn1.position.x, mc.plr1.position.x });
	}

	[Fact]
	public void GunChoiceAndBriefing () {
		mainControl mc = Launch ();
		// The spaces around instrPanel match the whole name in the space-separated open list, not
		// part of a longer one.
		string screen = Run ("tap closeOtherMissions 25", "tap selectActiveGun 2");
		Assert.Contains (" instrPanel ", screen);
		Assert.EndsWith ("txt: Take chest shots \\n of blue targets only", screen);
		Assert.Equal (14, mainControl.assignMissionCode ());
		Assert.True (mainControl.bllueMission && mainControl.colourMmission && !mainControl.redMission && !mainControl.greenMission);
		Assert.Equal (60, missionScript.getTimerValue ());
		Assert.True (mc.guns[1].activeSelf);

		// Mission 22 with gun choice 2 is expected to activate gun 6 instead and save 6 under
		// WEAPONS.
		Run ("tap closeOtherMissions 22", "tap selectActiveGun 2");
		Assert.True (mc.guns[5].activeSelf && !mc.guns[1].activeSelf);
		Assert.Equal (6, PlayerPrefs.GetInt ("WEAPONS"));
	}

	[Fact]
	public void StartRunsEveryMissionButTheFirst () {
		mainControl mc = Launch ();
		// Mission 0 is expected to stop at onceInstruction without running and to save firsttime
		// 1. Mission 3 then starts with Time :60.00 on the HUD.
		Run ("tap closeOtherMissions 0", "tap selectActiveGun 1", "close instrPanel", "tap startNow");
		Assert.True (mc.onceInstruction.activeSelf);
		Assert.False (mainControl.gameRunning);
		Assert.Equal (1, PlayerPrefs.GetInt ("firsttime"));

		string screen = Run ("tap closeOtherMissions 3", "tap selectActiveGun 1", "close instrPanel", "tap startNow");
		Assert.True (mainControl.gameRunning);
		Assert.Contains ("HUD: Time :60.00", screen);
	}

	[Fact]
	public void DemolishingEveryTargetCompletesTheMission () {
		mainControl mc = Play (3);
		// Mission 3 has 8 shootable parts. Seven hits and 0.5 s leave one up and no success; the
		// eighth completes the mission within 0.2 s, and the interstitial follows only a second
		// later.
		Run ("shoot 7", "wait 0.5");
		Assert.False (mc.successPanel.activeSelf);
		Run ("shoot", "wait 0.2");
		Assert.True (mc.successPanel.activeSelf);
		Assert.False (mainControl.gameRunning);
		Assert.Equal (1, PlayerPrefs.GetInt ("MISSIONS3"));
		Assert.False (mc.rtUsPanel.activeSelf);
		Assert.Equal (0, Interstitials ());
		Run ("wait 1");
		Assert.Equal (1, Interstitials ());
	}

	[Fact]
	public void RatePanelOpensOnEvenMissionsUntilRated () {
		// The same even mission is played twice, once without and once after tapping rateUs, and
		// the rate panel is expected only the first time.
		foreach (bool rated in new[] { false, true }) {
			mainControl mc = Play (2);
			if (rated)
				Run ("tap rateUs https://example.org/rate");
			Run ("shoot 8", "wait 0.2");
			Assert.True (mc.successPanel.activeSelf);
			Assert.Equal (!rated, mc.rtUsPanel.activeSelf);
		}
	}

	[Fact]
	public void TimeOutFailsTheMission () {
		mainControl mc = Play (3);
		// This runs 585 frames. The timer is expected to run out only within the following second,
		// closing the mission and showing gmOverPanel.
		Run ("wait 58.5");
		Assert.True (mainControl.gameRunning);
		Run ("wait 1");
		Assert.True (mc.gmOverPanel.activeSelf);
		Assert.False (mainControl.gameRunning || mc.missions[3].activeSelf);
		Assert.Equal (20, missionScript.timer);
		Run ("wait 1");
		Assert.Equal (1, Interstitials ());
	}

	[Fact]
	public void PauseAndResume () {
		mainControl mc = Play (3);
		// The press is seen by one frame. The timer read right after it is expected to stay
		// unchanged while paused, and the interstitial to appear only on the eighth frame after
		// the press.
		Run ("press Pause");
		float timer = missionScript.timer;
		Run ("wait 0.7");
		Assert.True (mc.psPanell.activeSelf);
		Assert.False (mainControl.gameRunning);
		Assert.Equal (timer, missionScript.timer);
		Assert.Equal (0, Interstitials ());
		Run ("wait 0.1");
		Assert.Equal (1, Interstitials ());

		Run ("tap continueButton", "wait 1");
		Assert.False (mc.psPanell.activeSelf);
		Assert.True (mainControl.gameRunning && missionScript.timer < timer);
	}

	[Fact]
	public void PauseIsIgnoredWhileAPanelIsOpen () {
		mainControl mc = Play (3);
		// Each panel is open during the pressed frame and closed right after, so every check
		// starts from the same running mission; the panel name labels a failure.
		foreach (string panel in "chpterSelectionPanel instrPanel mnPanel onceInstruction gunPanel ch1missionPanel ch2missionPanel optnspnl gmOverPanel successPanel rtUsPanel".Split (' ')) {
			Run ("open " + panel, "press Pause", "close " + panel);
			Assert.False (mc.psPanell.activeSelf, panel);
		}
		Assert.True (mainControl.gameRunning);
	}

	[Fact]
	public void RestartStandsTheMissionUpAgain () {
		mainControl mc = Play (3);
		// A restart after all 8 hits is expected to clear missionComplete, stand every part up
		// with demolish reset and reopen instrPanel.
		Run ("shoot 8", "wait 0.2", "tap restartMission");
		missionScript mission = mc.missions[3].GetComponent<missionScript> ();
		Assert.False (mission.missionComplete);
		Assert.All (mission.GetComponentsInChildren<SlideBackFore> (), s => Assert.True (Standing (s.gameObject) && !s.demolish));
		Assert.True (mc.instrPanel.activeSelf);
	}

	[Fact]
	public void SavedProgressOpensMissionsChapterAndGuns () {
		mainControl mc = Play (3);
		string screen = Run ("shoot 8", "wait 0.2");
		Assert.True (ButtonAt (mc.ch1missionPanel, 4).interactable);
		Assert.False (ButtonAt (mc.ch1missionPanel, 5).interactable);
		Assert.Contains ("HUD: Score :", screen);
		// Example.Load without Launch keeps the file, so this is a relaunch over the progress just
		// saved.
		mc = Example.Load ();
		Assert.True (ButtonAt (mc.ch1missionPanel, 4).interactable);

		// Child k of ch2missionPanel is mission 25 + k's button, so children 3 and 2 are missions
		// 28 and 27. Chapter 2's button is child 2 of chpterSelectionPanel, and its lock is child
		// 1.
		mc = Launch ("SCORE=20000", "MISSIONS24=1", "MISSIONS27=1");
		Assert.True (ButtonAt (mc.ch2missionPanel, 3).interactable);
		Assert.False (ButtonAt (mc.ch2missionPanel, 2).interactable);
		Assert.True (ButtonAt (mc.chpterSelectionPanel, 2).interactable);
		Assert.False (mc.chpterSelectionPanel.transform.GetChild (2).GetChild (1).gameObject.activeSelf);
		GameObject gun1 = mc.gunPanel.transform.GetChild (1).GetChild (0).gameObject;
		Assert.True (ButtonAt (gun1, 1).interactable);
		Text label = gun1.transform.GetChild (0).GetComponent<Text> ();
		Assert.Equal ("You can buy \n this weapon", label.text);
		Assert.Equal (Color.green, label.color);
		Assert.False (ButtonAt (mc.gunPanel.transform.GetChild (2).GetChild (0).gameObject, 1).interactable);
	}

	[Fact]
	public void EachScoreThresholdGivesItsGun () {
		// Each launch over a larger score expects one more gun: SCORE=70000, at k = 1, expects
		// guns[1] and guns[2] only.
		int[] thresholds = { 15000, 70000, 150000, 250000, 352000 };
		for (int k = 0; k < 5; k++) {
			mainControl mc = Launch ("SCORE=" + thresholds[k]);
			Assert.Equal (Enumerable.Range (1, k + 1), Enumerable.Range (1, 5).Where (g => mc.guns[g].GetComponent<WeaponBehavior> ().haveWeapon));
		}
	}

	[Fact]
	public void UnlockedGunOpensOnTheNextLaunch () {
		Launch ();
		Run ("tap UnlockGun 2");
		// The file is kept, so UnlockGun 2 is expected to show on this relaunch as gun button 3
		// open with its lock hidden, while button 2 stays closed.
		mainControl mc = Example.Load ();
		Assert.True (ButtonAt (mc.gunPanel, 3).interactable);
		Assert.False (mc.gunPanel.transform.GetChild (3).GetChild (0).gameObject.activeSelf);
		Assert.False (ButtonAt (mc.gunPanel, 2).interactable);

		Run ("tap UnlockGun 0", "tap UnlockGun 9");
		Assert.Equal (7, PlayerPrefs.GetInt ("unlock0"));
	}

	[Fact]
	public void OptionsFlipAndStaySaved () {
		mainControl mc = Launch ();
		// Both options flip from their defaults, and the relaunch is expected to keep the flipped
		// ticks and crosses. Flipping again saves aud 1 and cont 0.
		Run ("tap toggleSound", "tap toggleControl");
		Assert.True (AudioListener.pause && mc.cross.gameObject.activeSelf && !mc.tick.gameObject.activeSelf);
		Assert.True (InputControl.onGravity && mc.tick1.gameObject.activeSelf && !mc.cross1.gameObject.activeSelf);
		mc = Example.Load ();
		Assert.False (mc.tick.gameObject.activeSelf || mc.cross1.gameObject.activeSelf);

		Run ("tap toggleSound", "tap toggleControl");
		Assert.False (AudioListener.pause || InputControl.onGravity);
		Assert.Equal (new[] { 1, 0 }, new[] { PlayerPrefs.GetInt ("aud"), PlayerPrefs.GetInt ("cont") });
	}

	[Fact]
	public void FinishedRewardedAdAddsCoins () {
		Launch ();
		// The trailing " |" stops 50 from matching a longer number such as 500; each finished ad
		// is expected to add 50 coins.
		Assert.Contains ("CoinsTxt: 50 |", Run ("tap ShowUnityAd"));
		Assert.Contains ("CoinsTxt: 100 |", Run ("tap ShowUnityAd"));
		Assert.Contains ("Unity Ads: rewardedVideo ad shown", console.ToString ());
	}

	[Fact]
	public void SkippedOrFailedAdsAddNothing () {
		Launch ();
		// outcome is static, so finally restores Finished for the tests that follow.
		try {
			foreach (ShowResult outcome in new[] { ShowResult.Skipped, ShowResult.Failed }) {
				Advertisement.outcome = outcome;
				Assert.Contains ("CoinsTxt: 0 |", Run ("tap ShowUnityAd"));
			}
		}
		finally {
			Advertisement.outcome = ShowResult.Finished;
		}
	}

	[Fact]
	public void EachInterstitialLoadsTheNext () {
		Launch ();
		Run ("tap showInterstitial", "tap showInterstitial");
		Assert.Equal (2, Interstitials ());
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheirLinks () {
		Launch ();
		Run ("tap rateUs https://example.org/rate", "tap moreGames https://example.org/more");
		Assert.True (mainControl.rated);
		Assert.Contains ("OpenURL https://example.org/rate", console.ToString ());
		Assert.Contains ("OpenURL https://example.org/more", console.ToString ());
	}

	[Fact]
	public void ExitPanelAndQuit () {
		mainControl mc = Launch ();
		Run ("press Escape");
		Assert.True (mc.exitPanel.activeSelf);
		Run ("close exitPanel", "press Exit");
		Assert.True (mc.exitPanel.activeSelf);

		// the start ends at exitGame: the step after it never runs
		Console.SetIn (new StringReader ("tap exitGame\ntap toggleSound\n"));
		// Runs the assembly's entry point over the two input lines; aud still being 1 shows
		// toggleSound was never read.
		typeof (Example).Assembly.EntryPoint.Invoke (null, null);
		Assert.Contains ("Application.Quit", console.ToString ());
		Assert.Equal (1, PlayerPrefs.GetInt ("aud"));
	}

	[Fact]
	public void TargetGoesBackAndForthBetweenItsMarkers () {
		Launch ();
		// With markers at x 0 and 4 and speed 2, x is expected near 2, 4, 2, 0, 2 after each
		// second, within 0.25.
		foreach (float x in new[] { 2f, 4f, 2f, 0f, 2f }) {
			Run ("wait 1");
			Assert.InRange (Example.target.transform.position.x, x - 0.25f, x + 0.25f);
		}
	}

	[Fact]
	public void PointPopUpsHideASecondAfterEachShowing () {
		Launch ();
		Assert.Same (Example.plus, turnOff.plus500points);
		Assert.Same (Example.minus, turnOff.minus500points);
		// The first second lets the +500 pop-up, shown at launch, hide before the loop.
		Run ("wait 1");
		// Each showing is expected to last past 0.9 s and end by 1 s; plus is shown twice to check
		// that a second showing hides too.
		foreach (GameObject popUp in new[] { Example.plus, Example.plus, Example.minus }) {
			Assert.False (popUp.activeSelf);
			popUp.SetActive (true);
			Run ("wait 0.9");
			Assert.True (popUp.activeSelf);
			Run ("wait 0.1");
		}
		Assert.False (Example.minus.activeSelf);
	}

	[Fact]
	public void HungerAndThirstLabelsStartHidden () {
		Launch ();
		Assert.False (Example.hunger.GetComponent<GUIText> ().enabled || Example.thirst.GetComponent<GUIText> ().enabled);
	}
}
