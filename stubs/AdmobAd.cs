// Stand-in for the AdMob plug-in (AdmobAdLib.AdmobAd), an ad service that is not rebuilt here: an
// interstitial is shown (said on the console) only when one is loaded.
using UnityEngine;

namespace AdmobAdLib
{
	public class AdmobAd
	{
		static AdmobAd instance = new AdmobAd ();
		bool loaded;

		public static AdmobAd Instance () { return instance; }

		public void LoadInterstitialAd (bool isTest) { loaded = true; }

		public void ShowInterstitialAd ()
		{
			if (loaded)
				Debug.Log ("AdMob: interstitial shown");
			loaded = false;
		}
	}
}
