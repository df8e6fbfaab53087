/*
 * Overlay for a pending network call that polls HttpNetManager.NetConnectingState every frame. In
 * state 0 it adds one dot every half second, up to three. State 1 closes the overlay, resets the
 * state to 0 and pops a message if NetConnectionFailed was set. After eight seconds shown, it
 * forces state 1 with the failure flag, so the next frame closes it with that message.
 */
using System.Collections.Generic;
using UnityEngine;

public class UINetConnecting : UIDialogBase
{

    public const string UIName = "UINetConnecting";
    private static UINetConnecting _instance;

    //显示标签
    public UILabel LabelLoading;

    private float timeDelta = 0;
    private int DotCount = 0;
    private float duration = 0;
    public System.Text.StringBuilder LoadingBuider = new System.Text.StringBuilder();
    public override string GetUIName()
    {
        return UIName;
    }
    public static UINetConnecting GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return (_instance != null);
    }

    void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;

    }
    /// <summary>
    /// The timeout counts from each show.
    /// </summary>
    void OnEnable()
    {
        duration = 0.0f;
    }

    // Use this for initialization
    void Start()
    {
        UpdateLoadingLabel();
    }

    public void ClearLoadingText()
    {
        // Remove(0, Length) empties the builder and keeps its buffer for reuse.
        LoadingBuider.Remove(0, LoadingBuider.Length);
        DotCount = 0;
        timeDelta = 0;
    }
    void Update()
    {
        duration += Time.deltaTime;

        switch (HttpNetManager.Instance.NetConnectingState)
        {
            case 0:
                timeDelta += Time.deltaTime;
                if(timeDelta >= 0.5f)
                {
                    timeDelta = 0;
                    // Dots appear at 0.5 s, 1.0 s and 1.5 s; at 2.0 s DotCount is 3, so the text
                    // clears and the cycle restarts. The return also skips the timeout check for
                    // that frame.
                    if (DotCount >= 3)
                    {
                        ClearLoadingText();
                        UpdateLoadingLabel();
                        return;
                    }
                    LoadingBuider.Append(".");
                    DotCount++;
                    UpdateLoadingLabel();
                }
                break;
            case 1:
                {
                    //Connected Successful
                    ClearLoadingText();
                    UIPanelManager.Instance.CloseUI(UIName);
                    // Resetting to 0 means the next time the overlay opens it starts in the
                    // waiting state.
                    HttpNetManager.Instance.NetConnectingState = 0;

                    if (HttpNetManager.Instance.NetConnectionFailed)
                    {
                        HttpNetManager.Instance.NetConnectionFailed = false;
                        Utility.ShowPopMessage(TEXT_DEFINES.ID.GUI_text_240);
                    }
                }
                break;
            case 2:
                //Failed
                break;
            default:
                break;
        }
        // Also applies in state 2, so a failed connection still closes after eight seconds through
        // the forced state 1.
        if (duration >= 8.0f)
        {
            duration = 0.0f;
            HttpNetManager.Instance.NetConnectingState = 1;
            HttpNetManager.Instance.NetConnectionFailed = true;
        }

    }

    public void UpdateLoadingLabel()
    {
        // The dots string is passed as the only format argument to GUI_text_273.
        LabelLoading.text = string.Format(Utility.GetString(TEXT_DEFINES.ID.GUI_text_273), LoadingBuider.ToString()); ;
    }
}
