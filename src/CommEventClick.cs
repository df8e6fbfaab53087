using UnityEngine;

/// <summary>
/// Reports clicks on this game object to analytics.
/// </summary>

public class CommEventClick : MonoBehaviour
{

    /// <summary>
    /// OnClick is the only trigger, so every click that reaches this object gets reported.
    /// </summary>
    public enum Trigger
    {
        OnClick,
    }

    public Trigger trigger;

    /// <summary>
    /// Report the click event.
    /// </summary>


    void OnClick()
    {

        // 检测当前触发类型是否为点击方式
        if (trigger == Trigger.OnClick)
        {
            // OnClick is invoked by message name, so the method name must stay unchanged.
            GameAnalyticsManager.GetSingleton().OnClickKitty();
        }// END: if (Trigger.OnClick == trigger)
    }

}
