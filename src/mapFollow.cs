/*
 * Makes a map arrow track one scene object on the ground plane, and the arrow's own name picks the
 * target. ArrowGreen follows a police car chosen by the stored Vehicle number, ArrowRed follows
 * tallguy and ArrowBoat follows target. The target is looked up once in Start. Each frame the
 * arrow takes the target's x and z, keeps its own height and eases its rotation toward the
 * target's.
 */
using UnityEngine;

public class mapFollow : MonoBehaviour {
    Transform currentcar;
    Transform currentSuspect;
    Transform currentBoat;
	// Use this for initialization
	void Start () {
        // Vehicle is set to 2 right before it is read, so ArrowGreen follows PoliceCar3. The
        // number 1 would pick PoliceCar1 and 3 would pick PoliceCar2.
        PlayerPrefs.SetInt("Vehicle", 2);
        if (this.gameObject.name == "ArrowGreen")
        {
            if (PlayerPrefs.GetInt("Vehicle") == 1)
            { currentcar = GameObject.Find("PoliceCar1").transform; }

            else if (PlayerPrefs.GetInt("Vehicle") == 3)
            { currentcar = GameObject.Find("PoliceCar2").transform; }

            else if (PlayerPrefs.GetInt("Vehicle") == 2)
            { currentcar = GameObject.Find("PoliceCar3").transform; }
        }

        if (this.gameObject.name == "ArrowRed")
        {
            currentSuspect = GameObject.Find("tallguy").transform;
        }

        if (this.gameObject.name == "ArrowBoat")
        {
            currentBoat = GameObject.Find("target").transform;
        }

	}
	
	// Update is called once per frame
	void Update () {
        if(this.gameObject.name == "ArrowGreen"){
            transform.position = new Vector3(currentcar.position.x, transform.position.y, currentcar.position.z);
            // With a factor of deltaTime times 10, each frame at 60 fps closes about a sixth of
            // the remaining angle, so the arrow turns smoothly instead of snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, currentcar.rotation, Time.deltaTime * 10);
        }
        if (this.gameObject.name == "ArrowRed")
        {
            transform.position = new Vector3(currentSuspect.position.x, transform.position.y, currentSuspect.position.z);
            transform.rotation = Quaternion.Slerp(transform.rotation, currentSuspect.rotation, Time.deltaTime * 10);
        }
        if (this.gameObject.name == "ArrowBoat")
        {
            transform.position = new Vector3(currentBoat.position.x, transform.position.y, currentBoat.position.z);
            transform.rotation = Quaternion.Slerp(transform.rotation, currentBoat.rotation, Time.deltaTime * 10);
        }
	}
}
