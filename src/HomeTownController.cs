/*
 * Holds a touch-up flag, two touch positions and an On switch.
 */
using UnityEngine;

public class HomeTownController : MonoBehaviour {

    public bool TouchUp = false;
    Vector3 TouchDownPosition;
    Vector3 TouchUpPosition;

    public bool On = true;
}
