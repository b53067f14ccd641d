// Stand-in for the Google Analytics plug-in, an analytics service that is not rebuilt here: it only
// prints the screens that are logged.
using UnityEngine;

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new GoogleAnalytics ();

	public void LogScreen (string title) { MonoBehaviour.print ("Screen: " + title); }
}
