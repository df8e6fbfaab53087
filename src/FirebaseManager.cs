/*
 * Shows a TestFirebase debug button while the overlay is on; a press caches the current Android
 * activity on first use and calls the static Java method TTTT through it.
 */
using UnityEngine;
using UnityEngine.Networking;

public class FirebaseManager : SingletonMonoBehaviour<FirebaseManager>
{
    AndroidJavaObject activity;
    void Awake()
    {
        // Keeps the base singleton setup running.
        base.Awake();
    }

    void Start()
    {
    }

    void Init(){
    }

    private void OnGUI()
    {
        if (!DebugInfoWindow.GetInstance().DebugOverlay)
        {
            return;
        }

        if (GUI.Button(new Rect(100, 100, 100, 100), "TestFirebase"))
        {
            if(activity == null){
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            activity.CallStatic("TTTT");

        }
    }

    void OnDestroy()
    {
    }
}
