/*
 * Tests for the scripts, run on the stub engine. Each test builds a scene through Scenes and then
 * advances it, either some seconds at a time with Scenes.Run, which turns seconds into 0.02 s
 * frames and returns the first level asked for, or one frame at a time with Engine.Step. A null
 * from Run means no scene load was asked for in that span. PlayerPrefs, the clock and the ad
 * counter are static and carry over from one test to the next. For that reason several tests set
 * the keys they depend on, and the tests are not run in parallel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
	[Fact]
	public void SplashAsksForTheMainMenuAfterFiveSecondsAndKeepsTheScreenOn () {
		// Cleared first, so the later check shows that the splash itself set the screen to never
		// sleep.
		Screen.sleepTimeout = 0;
		Scenes.Load ("Splash");
		// Run rounds seconds to frames: 4.9 s is 245 frames with no load, and the next 10 frames,
		// up to 5.1 s, bring the menu.
		Assert.Null (Scenes.Run (4.9f));
		Assert.Equal (SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal ("MainMenu", Scenes.Run (0.2f));
	}

	[Fact]
	public void IntroDrivesTheCarInThenHandsOverTheControls () {
		Scenes.Load ("Level1");
		GameObject car = GameObject.Find ("PoliceCar3");
		var intro = car.GetComponent<Start_Animation> ();
		Transform part = car.transform.GetChild (12);
		// The runs add up, so the checks fall at 0.9, 4.2, 4.4, 7.2 and 7.4 s after load; each
		// pair brackets a switch, such as the part leaving the car between 4.2 and 4.4 s and the
		// controls coming on between 7.2 and 7.4 s.
		Scenes.Run (0.9f);
		Assert.True (car.transform.position.z > -3f);
		Assert.False (intro.cam.activeSelf);
		Scenes.Run (3.3f);
		Assert.True (intro.cam.activeSelf);
		Assert.Equal (car.transform, part.parent);
		Scenes.Run (0.2f);
		Assert.False (intro.cam.activeSelf);
		Assert.Equal ("go", car.GetComponent<AudioSource> ().played.name);
		Assert.Null (part.parent);
		Vector3 left = part.position;
		Scenes.Run (2.8f);
		Assert.False (car.GetComponent<RCCCarControllerV2> ().enabled);
		Scenes.Run (0.2f);
		Assert.Equal (left, part.position);
		Assert.True (car.GetComponent<RCCCarControllerV2> ().enabled);
		Assert.True (intro.canvas.GetComponent<Canvas> ().enabled);
		Assert.Equal ("Idled", intro.dog.GetComponent<Animation> ().played);
		Assert.False (intro.police.activeSelf);
		Assert.False (intro.enabled);
	}

	[Fact]
	public void RoundTimerCountsDownAndEndsTheRoundHalfASecondAfterZero () {
		Scenes.Load ("Level1");
		GameObject timer = GameObject.Find ("Timer");
		timer.GetComponent<time_time> ().total_time = 10f;
		Text text = timer.GetComponent<Text> ();
		// The runs add up to 0.02, 2.52, 9.1, 9.5 and 9.6 s; at 2.52 s, 7.48 s are left and the
		// text shows 0:07.
		Scenes.Run (0.02f);
		Assert.Equal ("0:10", text.text);
		Scenes.Run (2.5f);
		Assert.Equal ("0:07", text.text);
		// 9.1 s in: under a second is left, so the timer reads zero.
		Scenes.Run (6.58f);
		Assert.Equal (3, PlayerPrefs.GetInt ("cond"));
		Assert.Null (Scenes.Run (0.4f));
		Assert.Equal ("GameOver", Scenes.Run (0.1f));
		Assert.Equal (10, PlayerPrefs.GetInt ("waqt"));
	}

	[Fact]
	public void SuspectTurnsAwayFromTheBoardAndEscapesToTheTarget () {
		Scenes.Load ("Level1");
		Transform suspect = GameObject.Find ("tallguy").transform;
		Text timer = GameObject.Find ("Timer").GetComponent<Text> ();
		Scenes.Run (1f);
		// The board stands left of the straight line to the target.
		Assert.True (suspect.forward.x > 0f);
		Assert.Equal ("GameOver", Scenes.Run (89f));
		Assert.Equal (1, PlayerPrefs.GetInt ("cond"));
		string[] left = timer.text.Split (':');
		// The round time is read back from the timer: with 0:35 left, 90 - 0 - 35 gives 55
		// seconds.
		Assert.Equal (90 - int.Parse (left[0]) * 60 - int.Parse (left[1]), PlayerPrefs.GetInt ("waqt"));
	}

	[Fact]
	public void TouchByThePlayerShowsTheFocusCameraAndSpeedsTheSuspectUp () {
		// Reset so that reading 1 afterwards comes from this run's touch, not from an earlier
		// test.
		PlayerPrefs.SetInt ("Target", 0);
		Scenes.Load ("Level1");
		var suspect = GameObject.Find ("Suspect").GetComponent<Enemy_CT> ();
		var ai = GameObject.Find ("tallguy").GetComponent<Enemy_AI> ();
		Canvas canvas = GameObject.Find ("RCCCanvas").GetComponent<Canvas> ();
		// At most 500 frames (10 s) for the car to reach the suspect; the later checks count from
		// the touch: camera on at 2.9 s and off at 3.1 s, speed 2 at 4.9 s and 3 at 5.1 s.
		for (int frame = 0; frame < 500 && !suspect.cam.activeSelf; frame++)
			Engine.Step ();
		Assert.True (suspect.cam.activeSelf);
		Assert.False (canvas.enabled);
		Assert.Equal (1, PlayerPrefs.GetInt ("Target"));
		Scenes.Run (2.9f);
		Assert.True (suspect.cam.activeSelf);
		Scenes.Run (0.2f);
		Assert.False (suspect.cam.activeSelf);
		Assert.True (canvas.enabled);
		Scenes.Run (1.8f);
		Assert.Equal (2f, ai.speed);
		Scenes.Run (0.2f);
		Assert.Equal (3f, ai.speed);
	}

	[Fact]
	public void OnlyTheFirstTwoTouchesShowTheFocusCamera () {
		Scenes.Load ("Level1");
		var suspect = GameObject.Find ("Suspect").GetComponent<Enemy_CT> ();
		Transform car = GameObject.Find ("PoliceCar3").transform;
		for (int touch = 1; touch <= 3; touch++) {
			// One frame on top of the suspect makes a new overlap, and so a new enter; moving to x
			// 50 ends the overlap, and 3.1 s lets the previous camera turn off before the next
			// touch.
			car.position = suspect.transform.position;
			Engine.Step ();
			Assert.Equal (touch <= 2, suspect.cam.activeSelf);
			car.position = new Vector3 (50f, 0f, 0f);
			Scenes.Run (3.1f);
		}
	}

	[Fact]
	public void MinimapArrowsFollowTheirVehiclesAtTheirOwnHeight () {
		Scenes.Load ("Level1");
		Scenes.Run (8f);
		AssertOver ("ArrowGreen", "PoliceCar3", 50f);
		AssertOver ("ArrowRed", "tallguy", 51f);
		AssertOver ("ArrowBoat", "target", 52f);
	}

	static void AssertOver (string arrow, string vehicle, float height) {
		Vector3 above = GameObject.Find (arrow).transform.position, below = GameObject.Find (vehicle).transform.position;
		// Exact equality on all three fields: the arrows must match x and z exactly and keep their
		// own height.
		Assert.Equal (new Vector3 (below.x, height, below.z), above);
	}

	[Fact]
	public void ResultScreenShowsTheRewardAndFollowsItsButtons () {
		foreach ((int cond, string time, string earn) in new[] { (1, "24 SEC", "$ 0"), (2, "24 SEC", "$ 200"), (3, "0 SEC", "$ 0") }) {
			PlayerPrefs.SetInt ("cond", cond);
			PlayerPrefs.SetInt ("waqt", 24);
			canvas_cover cover = Scenes.ResultScreen ();
			Assert.Equal (time, cover.time.text);
			Assert.Equal (earn, cover.earn.text);
		}
		// MENU at 1,1 asks for the menu in the same frame, with no wait.
		Input.Tap (1f, 1f);
		Assert.Equal ("MainMenu", Engine.Step ());
		PlayerPrefs.SetInt ("Level", 1);
		// With Level 1, NEXT at 5,1 loads Level2 and stores 2; RESTART at 3,1 then reloads Level2
		// and keeps 2.
		AssertTapLoadsAfterThreeSeconds (5f, "Level2");
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		AssertTapLoadsAfterThreeSeconds (3f, "Level2");
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
	}

	[Fact]
	public void ResultScreenIgnoresTapsOffTheButtonsAndPointingWithoutATap () {
		Scenes.ResultScreen ();
		// The ray from 0,0 passes about 1.4 from MENU's centre, beyond its 0.5 radius; the second
		// check puts the pointer on MENU with no press.
		Input.Tap (0f, 0f);
		Assert.Null (Scenes.Run (4f));
		Input.mousePosition = new Vector3 (1f, 1f, 0f);
		Assert.Null (Scenes.Run (1f));
	}

	static void AssertTapLoadsAfterThreeSeconds (float x, string level) {
		// Child 4 is Loading, made after MENU, RESTART, NEXT and Texts; the ad count is read first
		// because it carries over from earlier taps and tests.
		GameObject loading = Scenes.ResultScreen ().transform.GetChild (4).gameObject;
		int shown = AdmobAd.Instance ().shown;
		Input.Tap (x, 1f);
		Assert.Null (Scenes.Run (2.9f));
		Assert.True (loading.activeSelf);
		Assert.Equal (shown, AdmobAd.Instance ().shown);
		Assert.Equal (level, Scenes.Run (0.2f));
		Assert.Equal (shown + 1, AdmobAd.Instance ().shown);
	}
}
