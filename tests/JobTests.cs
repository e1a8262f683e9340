// One test a job of shared/JOBS.md, through the scene that example/ builds and its typed steps.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the scripts keep static state
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class JobTests {

	StringWriter console = new StringWriter ();

	// a launch over these saved preferences; none is a first launch
	mainControl Launch (params string[] saved) {
		File.WriteAllLines ("PlayerPrefs.txt", saved);
		Console.SetOut (console);
		return Example.Load ();
	}

	[Fact]
	public void Job01_LaunchWritesDefaultsThenRestoresThem () {
		mainControl mc = Launch ();
		Assert.Equal (0, PlayerPrefs.GetInt ("cont"));
		Assert.False (InputControl.onGravity);
		Assert.True (mc.cross1.gameObject.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("aud"));
		Assert.All (Enumerable.Range (0, 5), i => Assert.Equal (7, PlayerPrefs.GetInt ("unlock" + i)));
		Assert.True (mc.guns[0].activeSelf);
		Assert.False (mc.ch1missionPanel.activeSelf || mc.ch2missionPanel.activeSelf);
		Assert.Contains ("Analytics screen: Main Menu", console.ToString ());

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
}
