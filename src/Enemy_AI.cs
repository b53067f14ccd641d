/*
 * Moves an enemy by translating its parent forward every physics step, steering only when a
 * forward raycast hits something. A coroutine that repeats every five seconds flips flag and
 * re-aims the enemy at target. For blocking hits, flag decides whether the enemy turns right or
 * left. speed_increase is started by Enemy_CT and raises speed up to a cap. Reaching a collider
 * tagged "target" writes 1 to "cond" and loads GameOver.
 */
using UnityEngine;
using System.Collections;

public class Enemy_AI : MonoBehaviour {

	public float health;
	public Transform[] runningWayPoints;
	public Transform target;
	public float _rotation_speed = 2f;
	public float speed = 2f;
	bool flag = true;

	void Start () {
		transform.parent.LookAt (target);
		transform.LookAt (target);
		StartCoroutine("wait_and_look");
		PlayerPrefs.SetInt ("cond", 0);
	}

	void FixedUpdate () {
		RaycastHit hit;

		// The ray starts 0.3 units above the pivot and reaches 10 units ahead. Movement below
		// happens whether or not anything is hit.
		if (Physics.Raycast (transform.position + new Vector3 (0f, 0.3f, 0f), transform.forward, out hit , 10f)) {
			// For vehicles, the player and boards, the turn direction comes from flag, so the side
			// the enemy turns to alternates every five seconds.
			if (hit.collider.tag == "car" || hit.collider.tag == "Player" || hit.collider.tag == "boards" || hit.collider.name == "PoliceCar1" || hit.collider.name == "PoliceCar2" || hit.collider.name == "PoliceCar3") {
				print (hit.collider.gameObject.tag);
				if (flag) {
					Debug.DrawRay (transform.position + new Vector3(0f,1f,0f), hit.point,Color.red);
					rotate_Towards_Right ();
				} 
				else {
					Debug.DrawRay (transform.position + new Vector3(0f,1f,0f), hit.point,Color.blue);
					rotate_Towards_Left ();
				}
			}

			// Tagged walls always steer away regardless of flag: "left" turns right and "right"
			// turns left.
			if (hit.collider.tag == "left") {
				Debug.DrawRay (transform.position + new Vector3(0f,1f,0f), hit.point ,Color.red);
				print ("Hit left");
				rotate_Towards_Right();
			}
			if (hit.collider.tag == "right") {
				Debug.DrawRay (transform.position + new Vector3(0f,1f,0f), hit.point ,Color.blue);
				print ("Hit right");
				rotate_Towards_Left();
			}
		}
		// Translate works in the parent's local space, so the rotation copied to the parent sets
		// the heading.
		transform.parent.Translate (Vector3.forward * Time.deltaTime * speed);
	}

	IEnumerator wait_and_look(){
		yield return new WaitForSeconds(5f);
		if (flag) {
			flag = false;
		} 
		else {
			flag = true;
		}

		transform.parent.LookAt (target);
		transform.LookAt (target);
		// Restarting itself makes the toggle and re-aim repeat indefinitely.
		StartCoroutine ("wait_and_look");
	}

	IEnumerator speed_increase(){
		yield return new WaitForSeconds(5f);
		// Starting from 2, speed climbs one step per five seconds until it reaches 11, then stays
		// there.
		if (speed < 11f) {
			speed += 1;
		}
		StartCoroutine ("speed_increase");
	}


	public void rotate_Towards_Right(){
		// The turn per step is 0.5 × deltaTime × _rotation_speed degrees; for example, 0.02 × 2
		// gives 0.02 degrees.
		transform.Rotate(0f, 0.5f * Time.deltaTime * _rotation_speed,0f);
		transform.parent.rotation = transform.localRotation;
		transform.parent.rotation = transform.rotation;
		print ("moving right");
	}

	public void rotate_Towards_Left(){
		transform.Rotate(0f, 0.5f * Time.deltaTime  * -_rotation_speed,0f);
		transform.parent.rotation = transform.localRotation;
		transform.parent.rotation = transform.rotation;
		print ("moving left");
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "target") {
			// Overwrites the 0 that Start stored.
			PlayerPrefs.SetInt ("cond", 1);
			print ("Escaped");
			Application.LoadLevel ("GameOver");
		}
	}
}
