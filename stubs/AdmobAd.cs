// Stand-in for the AdMob ad plug-in, an ad service that is not rebuilt here: it holds at most one
// interstitial, and showing one prints it and uses it up.
using UnityEngine;

public class AdmobAd {
	static AdmobAd instance = new AdmobAd ();
	public bool loaded;
	public int shown;

	public static AdmobAd Instance () { return instance; }

	public void LoadInterstitialAd (bool hidden) { loaded = true; }

	public void ShowInterstitialAd () {
		if (!loaded)
			return;
		loaded = false;
		shown++;
		MonoBehaviour.print ("Interstitial ad shown");
	}
}
