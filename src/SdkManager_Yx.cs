/*
 * Component whose onRegister callback logs a fixed line and ignores its result argument.
 */
using UnityEngine;

public class SdkManager_Yx : MonoBehaviour {
    void onRegister(string result) {
        Debug.Log("register get XXXXX");
    }
}
