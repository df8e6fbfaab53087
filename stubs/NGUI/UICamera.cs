// Stands in for NGUI's UICamera: delivers a UI event as a message to an object (no raycasts).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// Sends funcName (OnClick, OnPress ...) to the object's components, if it is active.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
