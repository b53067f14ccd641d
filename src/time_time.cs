/*
 * Counts down total_time seconds on a UI Text as minutes and seconds. When it reaches 0:00 it sets
 * cond to 3 and loads GameOver half a second later. While cond is 1 or 2 it stores the elapsed
 * seconds in waqt for the game-over screen, and with cond 3 it stores the full time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class time_time : MonoBehaviour {
    public float total_time;
    float goal_time;
    int seconds;
    int minutes;
    Text waqt;
	// Use this for initialization
	void Start () {
        goal_time = Time.time + total_time;
        waqt = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
        // The cast truncates. For example, with total_time 90 and 75.4 s left this gives 75, shown
        // as 1:15, and waqt becomes 90 minus 75, which is 15.
        int allTHESeconds = (int)(goal_time - Time.time);
        minutes = allTHESeconds / 60;
        seconds = allTHESeconds % 60;
        if (minutes == 0 && seconds == 0){
            PlayerPrefs.SetInt("cond", 3);
            StartCoroutine("wait");
        }
        waqt.text = minutes.ToString() + ":" + seconds.ToString("00");
        if (PlayerPrefs.GetInt("cond") == 1 || PlayerPrefs.GetInt("cond") == 2)
        {
            PlayerPrefs.SetInt("waqt", (int)(-(allTHESeconds- total_time)));
            print(PlayerPrefs.GetInt("waqt"));
        }
        else if (PlayerPrefs.GetInt("cond") == 3)
        {
            PlayerPrefs.SetInt("waqt", (int)total_time);
        }
	}

    IEnumerator wait()
    {
        yield return new WaitForSeconds(.5f);
        Application.LoadLevel ("GameOver");
    }
}
