// The engine's part for a run without Unity: builds each scene in code, steps the frames and feeds
// taps. Start: dotnet run --project example -- [x,y ...], each x,y a tap on the result screen.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	static GameObject Make (string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f, float radius = 0f) {
		var made = new GameObject (name);
		made.transform.parent = parent;
		made.transform.position = new Vector3 (x, y, z);
		if (radius > 0f)
			made.AddComponent<Collider> ().radius = radius;
		return made;
	}

	static GameObject Animated (string name) {
		GameObject made = Make (name);
		made.AddComponent<Animation> ();
		return made;
	}

	static GameObject Inactive (string name, Transform parent = null) {
		GameObject made = Make (name, parent);
		made.SetActive (false);
		return made;
	}

	/// <summary>Drops the scene that was loaded and builds the named one.</summary>
	public static void Load (string level) {
		Engine.Load (level);
		if (level == "Splash")
			Make ("Splash").AddComponent<splash> ();
		else if (level == "Level1")
			Level1 ();
		else if (level == "GameOver")
			GameOver ();
	}

	static void Level1 () {
		GameObject canvas = Make ("RCCCanvas");
		canvas.AddComponent<Canvas> ();
		// Behind the suspect, so that the intro's drive runs into it.
		GameObject car = Make ("PoliceCar3", null, 0f, 0f, -4f, 1f);
		car.tag = "Player";
		car.AddComponent<AudioSource> ();
		car.AddComponent<RCCCarControllerV2> ().enabled = false;
		for (int i = 0; i < 13; i++)
			Make ("Part" + i, car.transform);
		car.transform.GetChild (12).gameObject.AddComponent<Animation> ();
		var intro = car.AddComponent<Start_Animation> ();
		intro.dog = Animated ("Dog");
		intro.police = Animated ("Police");
		intro.canvas = canvas;
		intro.cam = Inactive ("IntroCamera");
		intro.go = new AudioClip { name = "go" };
		Make ("PoliceCar1", null, -20f);
		Make ("PoliceCar2", null, 20f);

		GameObject target = Make ("target", null, 0f, 0f, 130f, 2f);
		target.tag = "target";
		Make ("Board", null, -0.8f, 0f, 10f, 1f).tag = "boards";
		GameObject suspect = Make ("Suspect", null, 0f, 0f, 0f, 1f);
		suspect.AddComponent<Enemy_CT> ().cam = Inactive ("FocusCamera");
		GameObject tallguy = Make ("tallguy", suspect.transform, 0f, 0f, 0f, 0.3f);
		tallguy.AddComponent<Enemy_AI> ().target = target.transform;

		GameObject timer = Make ("Timer");
		timer.AddComponent<Text> ();
		timer.AddComponent<time_time> ().total_time = 90f;
		Make ("ArrowGreen", null, 0f, 50f).AddComponent<mapFollow> ();
		Make ("ArrowRed", null, 0f, 51f).AddComponent<mapFollow> ();
		Make ("ArrowBoat", null, 0f, 52f).AddComponent<mapFollow> ();
	}

	// MENU, RESTART and NEXT are at the screen points 1,1 3,1 and 5,1.
	static void GameOver () {
		GameObject camera = Make ("Main Camera", null, 0f, 0f, -10f);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		var cover = Make ("Cover").AddComponent<canvas_cover> ();
		string[] buttons = { "MENU", "RESTART", "NEXT" };
		for (int i = 0; i < buttons.Length; i++)
			Make (buttons[i], cover.transform, 1f + 2 * i, 1f, 0f, 0.5f);
		GameObject texts = Make ("Texts", cover.transform);
		cover.time = Make ("time", texts.transform).AddComponent<TextMesh> ();
		cover.earn = Make ("earn", texts.transform).AddComponent<TextMesh> ();
		Inactive ("Loading", cover.transform);
	}

	/// <summary>Loads the result screen and runs its first frame, which writes the texts.</summary>
	public static canvas_cover ResultScreen () {
		Load ("GameOver");
		Engine.Step ();
		var cover = GameObject.Find ("Cover").GetComponent<canvas_cover> ();
		Console.WriteLine ("result screen: time " + cover.time.text + ", earn " + cover.earn.text);
		return cover;
	}

	/// <summary>Steps frames until a level is asked for, which it returns, or the seconds pass (null).</summary>
	public static string Run (float seconds, Action everySecond = null) {
		for (int frame = 0; frame < Math.Round (seconds / Time.deltaTime); frame++) {
			string level = Engine.Step ();
			if (level != null)
				return level;
			if (everySecond != null && frame % 50 == 0)
				everySecond ();
		}
		return null;
	}

	static string At (string name) => name + " " + GameObject.Find (name).transform.position;
	static string On (string name) => name + (GameObject.Find (name) == null ? " off" : " on");

	static void Report () {
		var suspect = GameObject.Find ("tallguy").GetComponent<Enemy_AI> ();
		Console.WriteLine ("timer " + GameObject.Find ("Timer").GetComponent<Text> ().text + " | " + At ("tallguy") + " speed " + suspect.speed
			+ " | " + At ("PoliceCar3") + " controller " + GameObject.Find ("PoliceCar3").GetComponent<RCCCarControllerV2> ().enabled
			+ " | " + At ("ArrowGreen") + " " + At ("ArrowRed") + " " + At ("ArrowBoat")
			+ " | " + On ("IntroCamera") + ", " + On ("FocusCamera") + ", canvas " + GameObject.Find ("RCCCanvas").GetComponent<Canvas> ().enabled);
	}

	public static void Main (string[] taps) {
		Load ("Splash");
		Console.WriteLine ("asked for " + Run (10f) + ", sleepTimeout " + Screen.sleepTimeout);
		// MainMenu has no script here: go on as picking the first level there would.
		PlayerPrefs.SetInt ("Level", 1);
		Load ("Level1");
		string level = Run (120f, Report);
		Console.WriteLine ("asked for " + level + ", cond " + PlayerPrefs.GetInt ("cond") + ", waqt " + PlayerPrefs.GetInt ("waqt"));
		ResultScreen ();
		foreach (string tap in taps) {
			// After a tap that loaded another scene, the next tap is on a new result screen.
			if (GameObject.Find ("Cover") == null)
				ResultScreen ();
			string[] point = tap.Split (',');
			Input.Tap (float.Parse (point[0]), float.Parse (point[1]));
			level = Run (4f);
			Console.WriteLine ("tap " + tap + ": " + (level == null ? "nothing was hit" : "asked for " + level)
				+ ", Level " + PlayerPrefs.GetInt ("Level") + ", ads shown " + AdmobAd.Instance ().shown);
		}
	}
}
