// Stand-in for the car controller of a third-party vehicle package: the scripts only switch it on.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour { }
