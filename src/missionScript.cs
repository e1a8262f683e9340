/*
 * Runs one mission's countdown and win check. On enable it reactivates the child objects of every
 * SlideBackFore and civilian below it. Update lowers the shared static timer while
 * mainControl.gameRunning is true. Both failure and completion stop the game through mainControl
 * and call showInterstitial one second later.
 */
using UnityEngine;
using AdmobAdLib;
public class missionScript : MonoBehaviour {

	public static float timer = 400;
	public bool missionComplete;
	/// <summary>
	/// Shows the interstitial and then requests the next one, so an ad is loaded for a later call.
	/// </summary>
	public void showInterstitial ()
	{
		Debug.Log ("ads");
		AdmobAd.Instance ().ShowInterstitialAd ();
		AdmobAd.Instance ().LoadInterstitialAd (true);
		
	}
	public static float getTimerValue()
	{
		return timer;
	}
	public static void setTimerValue(int setValue)
	{
		timer = setValue;
	}
	private SlideBackFore[] targets;
	private civilian[] menInBlack;
	
	void OnEnable() {
		missionComplete = false;
		count = 0;
		//initial setup
		targets = GetComponentsInChildren<SlideBackFore>();
		foreach (SlideBackFore s in targets) {
			// Objects with one of the three vector tags get two children reactivated. All other
			// objects must have at least six children.
			if (s.gameObject.tag != "redVector" && s.gameObject.tag != "blueVector" && s.gameObject.tag != "greenVector") {
				//houses and cars
				s.transform.GetChild(0).gameObject.SetActive(true);
				s.transform.GetChild(1).gameObject.SetActive(true);
				s.transform.GetChild(2).gameObject.SetActive(true);
				s.transform.GetChild(3).gameObject.SetActive(true);
				s.transform.GetChild(4).gameObject.SetActive(true);
				s.transform.GetChild(5).gameObject.SetActive(true);
			}
			else {
				//wayPoints
				s.transform.GetChild(0).gameObject.SetActive(true);
				s.transform.GetChild(1).gameObject.SetActive(true);
			}
		}
		menInBlack = GetComponentsInChildren<civilian>();
		foreach (civilian c in menInBlack) {
			//men in black
			c.transform.GetChild(0).gameObject.SetActive(true);
			c.transform.GetChild(1).gameObject.SetActive(true);
			c.transform.GetChild(2).gameObject.SetActive(true);
			c.transform.GetChild(3).gameObject.SetActive(true);
			c.transform.GetChild(4).gameObject.SetActive(true);
			c.transform.GetChild(5).gameObject.SetActive(true);
		}
	}
	
	public int count = 0;
	void checkCompletion()
	{
		// Both counters start at 1, so with n targets completion needs count == n + 1. With no
		// targets, 1 == 1 completes at once.
		count = 1;
		int no_of_objs = 1;
		foreach (SlideBackFore s in targets) {
			if (s.demolish == true) {
				count++;	
			}
			no_of_objs++;
		}
		if (count == no_of_objs) {
			//functions of all buildings are completed
			missionComplete = true;
			mainControl.missionCompleted ();
			Debug.Log ("mission Complete");
			mainControl.gameRunning = false;
			if (mainControl.msnumber % 2 == 0 && mainControl.rated == false)
				mainControl.rateUsPanel.SetActive (true);
			Invoke ("showInterstitial", 1);
		}
		else {
			missionComplete = false;
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		if (mainControl.gameRunning) {
			timer -= Time.deltaTime;
		}
		// The int cast truncates, so this fires once timer falls below 1. The timer is then set to
		// 20 for the next run.
		if ((int)timer == 0 && mainControl.gameRunning) {
			//mission Failed
			mainControl.failedMmission ();
			mainControl.gameRunning = false;
			Invoke ("showInterstitial", 1);
			gameObject.SetActive (false);
			timer = 20;
		}
		if (!missionComplete && mainControl.gameRunning) {
			checkCompletion ();
		}
	}
}
