/*
 * Shows the splash for five seconds and then loads MainMenu, with screen dimming turned off while
 * the game runs.
 */
using UnityEngine;
using System.Collections;

public class splash : MonoBehaviour {
	// Use this for initialization
	void Start () {
        StartCoroutine(wait());
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
    IEnumerator wait()
    {
    yield return new WaitForSeconds(5);
        Application.LoadLevel("MainMenu");
    }
}
