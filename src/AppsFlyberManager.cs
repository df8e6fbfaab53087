/*
 * Forwards create-user, login, guide and purchase events to static Java methods looked up by name
 * on the current Android activity's class. Awake stores both the singleton and the activity, so
 * every forwarding call needs Awake to have run first. OnDestroy clears the singleton, and
 * IsInitialized then reports false.
 */
using UnityEngine;

public class AppsFlyberManager : MonoBehaviour {

    private static AppsFlyberManager _instance;
    AndroidJavaObject activity;
    public static AppsFlyberManager GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    void Awake()
    {
        _instance = this;
        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void OnAppsFlyberCreateUser(string id)
    { 
        activity.CallStatic("OnEventCreateUser", new object[]{id});
    }

    public void OnAppsFlyberLogin()
    {
        activity.CallStatic("OnEventLogin",new object[] {});
    }

    public void OnAppsFlyberCompleteGuide()
    {
        activity.CallStatic("OnEventCompleteGuide", new object[] { });
    }

    public void OnAppsFlyberPurchase(float revenue) {
        Debug.Log("22");
        // revenue is boxed into the argument array and reaches the Java method as a float.
        activity.CallStatic("OnEventPurchase",new object[]{revenue});
    }
    void OnDestroy()
    {
        _instance = null;
    }
}
