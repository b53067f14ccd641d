/*
 * Plays an opening sequence before handing over control. Each frame the object drives forward with
 * the dog walking and the audio on. Timed coroutines then take over: at 1 s the camera is shown.
 * At 4.3 s the camera is hidden, the go clip plays and child 12 is detached. About 3 s after that,
 * RCCCarControllerV2 and the canvas are enabled, the police are hidden and this script turns
 * itself off.
 */
using UnityEngine;
using System.Collections;

public class Start_Animation : MonoBehaviour {
    public GameObject dog;
    public GameObject canvas;
    public GameObject police;
    public AudioClip go;
    AudioSource source;
    public GameObject cam;
    // Use this for initialization
    void Start () {
        StartCoroutine("police_unactive");
        police.GetComponent<Animation>().Play("Take 001");
        dog.GetComponent<Animation>().CrossFade("Walk");
        canvas.GetComponent<Canvas>().enabled = false;
        source = GetComponent<AudioSource>();
        StartCoroutine("camera_focus");
    }
    // Update is called once per frame
    void Update () {
        // Moves 3 units per second along local forward, and keeps moving until animation_play
        // disables this component.
        transform.Translate(Vector3.forward * Time.deltaTime * 3);
        dog.GetComponent<Animation> ().CrossFade ("Walk");
        GetComponent<AudioSource> ().enabled = true;
	}

    IEnumerator animation_play() {
        yield return new WaitForSeconds(3f);
        GetComponent<RCCCarControllerV2> ().enabled = true;
        canvas.GetComponent<Canvas>().enabled = true;
        dog.GetComponent<Animation>().CrossFade("Idled");
        police.SetActive(false);
        GetComponent<AudioSource>().enabled = false;
        GetComponent<Start_Animation>().enabled = false;
    }

    IEnumerator police_unactive()
    {
        yield return new WaitForSeconds(4.3f);
        cam.gameObject.SetActive(false);
        StartCoroutine("animation_play");
        source.PlayOneShot(go, 2f);
        // Its animation is stopped and it is unparented, so child 12 no longer moves with this
        // object.
        transform.GetChild(12).GetComponent<Animation>().enabled = false;
        transform.GetChild(12).parent = null;
    }

    IEnumerator camera_focus()
    {
        yield return new WaitForSeconds(1f);
        cam.gameObject.SetActive(true);
    }
}
