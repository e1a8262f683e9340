// Stand-in for the Google Analytics plug-in, an analytics service that is not rebuilt here: the
// scene holds it, and LogScreen says the screen on the console.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics instance;

	void Awake () {
		instance = this;
	}

	public void LogScreen (string title) {
		Debug.Log ("Analytics screen: " + title);
	}
}
