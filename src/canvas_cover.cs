/*
 * Drives the game-over screen. Awake preloads an interstitial ad and logs the screen. Start turns
 * the stored outcome flag cond into the earnings and time shown. Update raycasts from the mouse,
 * so that a click on the MENU, RESTART or NEXT collider leaves the scene. RESTART and NEXT
 * activate child 4 and wait 3 s. They then show the ad and load the level whose name is built from
 * the stored Level number.
 */
using UnityEngine;
using System.Collections;

public class canvas_cover : MonoBehaviour {
    public TextMesh time;
    public TextMesh earn;
    void Awake(){
        AdmobAd.Instance ().LoadInterstitialAd (true);
        GoogleAnalytics.instance.LogScreen ("GameOver " + Application.loadedLevelName);
    }
	void Start () {
        // Only cond 2 pays 200, while 1, 3 and any other value pay 0. With cond 3 the stored time
        // is also zeroed, so the screen reads 0 SEC.
        if (PlayerPrefs.GetInt("cond") == 1)
        {
            PlayerPrefs.SetInt("earn", 0);
        }
        else if(PlayerPrefs.GetInt("cond") == 2)
        {
            PlayerPrefs.SetInt("earn", 200);
        }
        else if (PlayerPrefs.GetInt("cond") == 3)
        {
            PlayerPrefs.SetInt("earn", 0);
            PlayerPrefs.SetInt("waqt", 0);
        }
        else
        {
            PlayerPrefs.SetInt("earn", 0);
        }
        time.text = PlayerPrefs.GetInt("waqt").ToString() + " SEC";
        earn.text = "$ " + PlayerPrefs.GetInt("earn").ToString();
	}
	
	// Update is called once per frame
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Only colliders within 100 units of the camera can be clicked.
        if (Physics.Raycast(ray, out hit, 100))
        {
            Debug.DrawLine(ray.origin, hit.point);
            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider.name == "MENU")
                {
                    Time.timeScale = 1f;
                    Application.LoadLevel("MainMenu");
                }
                if (hit.collider.name == "RESTART")
                {
                    Time.timeScale = 1f;
                transform.GetChild(4).gameObject.SetActive(true);
                StartCoroutine(LevelReset());
                }
                // An active child 4 means a load is already waiting, so a second click on NEXT
                // cannot bump Level again.
                if (hit.collider.name == "NEXT" && !transform.GetChild(4).gameObject.activeSelf)
                {
                    Time.timeScale = 1f;
                // For example, Level 2 becomes 3, and LevelNext then loads the scene Level3.
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                transform.GetChild(4).gameObject.SetActive(true);
                StartCoroutine(LevelNext());
                }
            }
        }
	}
    IEnumerator LevelReset()
    {
        yield return new WaitForSeconds(3);
        AdmobAd.Instance ().ShowInterstitialAd ();
        Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level").ToString());
        AdmobAd.Instance ().LoadInterstitialAd (false);
    }
    IEnumerator LevelNext()
    {
    yield return new WaitForSeconds(3);
        AdmobAd.Instance ().ShowInterstitialAd ();
        Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level").ToString());
        AdmobAd.Instance ().LoadInterstitialAd (false);
    }
}
