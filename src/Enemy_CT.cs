/*
 * Sits on the enemy's parent and reacts when the player or a car enters its trigger. It speeds up
 * the child Enemy_AI and stores 1 under "Target". For the first two entries, it shows cam and
 * hides the "RCCCanvas" canvas for three seconds.
 */
using UnityEngine;
using System.Collections;

public class Enemy_CT : MonoBehaviour {

	Enemy_AI _Ai_Script;
	public static int count;
	public GameObject cam;
	int count2;
	GameObject canvas;

	public AudioClip man;
	AudioSource scream;

	void Start () {
		// Child 0 must carry Enemy_AI.
		_Ai_Script = transform.GetChild (0).GetComponent <Enemy_AI> ();
		count = 0;
		canvas = GameObject.Find ("RCCCanvas");
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player" || col.gameObject.tag == "car") {
			print ("Trigger howa ha with speed increase ho");
			// Each entry starts another self-restarting chain, so chains stack but speed still
			// stops at 11.
			_Ai_Script.StartCoroutine ("speed_increase");
			PlayerPrefs.SetInt ("Target", 1);
			if (count2 < 2) {
				cam.gameObject.SetActive (true);
				canvas.GetComponent<Canvas> ().enabled = false;
				StartCoroutine("cam_focus");
				count2 += 1;
			}
		}
	}

	IEnumerator cam_focus(){
		yield return new WaitForSeconds(3);
		cam.gameObject.SetActive (false);
		canvas.GetComponent<Canvas> ().enabled = true;
	}
}
