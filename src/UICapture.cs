/*
 * Shows a captured screenshot together with a grade badge, a localized name sprite and a
 * platform-specific QR code, then hands control back to the caller. A caller registers a capture
 * type and show/hide callbacks through SetDelegate and then supplies textures through one of the
 * two texture setters, each of which switches between the display panel and the share panel. The
 * static _instance is set in Awake and cleared in OnDestroy, so GetSingleton returns null until
 * the dialog has been loaded. The countdown path hides the main panel when it starts; when it
 * ends, it restores time scale and audio and then closes the dialog by name.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class UICapture : UIDialogBase
{
    public delegate void CallBackShowDelegate();

    public delegate void CallBackHideDelegate();

    public const string UIName = "UICapture";

    public UISprite SpritePhotoFrame;

    public UIButton ButtonClose;

    /// <summary>
    /// Set only through SetDelegate; when it is CAPTURE_TYPE.None, OnClickClose still runs the hide
    /// callback but leaves the dialog open.
    /// </summary>
    public CAPTURE_TYPE Type;

    public CallBackShowDelegate CallBackShow;

    public CallBackHideDelegate CallBackHide;

    public CountDown CountDownObj;

    public GameObject shareInfor;

    public GameObject displayPanel;

    public UITexture displayPanelScreenShot;

    public UITexture shareInforScreenShot;

    public UIButton capturebtn;

    public GameObject MainPanel;

    public UISprite SpriteNameEn;

    public UISprite SpriteNameChinese;

    public UISprite spr_grade;

    public UISprite spr_QrCode;

    private static UICapture _instance;

    /// <summary>
    /// "__Internal" binds to a symbol linked into the player binary itself rather than to a
    /// separate native library.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "_ShareOperate")]
    private static extern void _ShareOperate(string content, string url);

    public override string GetUIName()
    {
        return "UICapture";
    }

    public static UICapture GetSingleton()
    {
        return _instance;
    }

    public static bool IsInitialized()
    {
        return _instance != null;
    }

    private void Awake()
    {
        // The base setup runs before the instance is published, so GetSingleton never returns a
        // half-initialized dialog.
        base.Awake();
        _instance = this;
    }

    private void OnEnable()
    {
        MainPanel.gameObject.SetActive(value: true);
        // Language index 0 shows the Chinese name sprite; every other index shows the English one.
        if (LanguageManager.GetSingleton().GetLanguageIndex() == 0)
        {
            SpriteNameEn.gameObject.SetActive(value: false);
            SpriteNameChinese.gameObject.SetActive(value: true);
        }
        else
        {
            SpriteNameEn.gameObject.SetActive(value: true);
            SpriteNameChinese.gameObject.SetActive(value: false);
        }
        // The grade is recomputed on every enable, so it reflects progress made since the last
        // time the dialog was shown.
        SetGradeSpr(GetScore());
    }

    private void Start()
    {
        EventDelegate.Add(capturebtn.onClick, OnCapture);
        EventDelegate.Add(ButtonClose.onClick, OnClickClose);
        // Begin and end callbacks fire from inside CountDownObj, which Update advances every frame
        // while this dialog is active.
        CountDownObj.SetCallBackDelegate(CallBackCountDownBegin, CallBackCountDownEnd);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            spr_QrCode.spriteName = "code";
        }
        else
        {
            spr_QrCode.spriteName = "qrcode_android";
        }
    }

    private void OnDestroy()
    {
        _instance = null;
    }

    public void SetDelegate(CAPTURE_TYPE type, CallBackShowDelegate onShow, CallBackHideDelegate onHide)
    {
        CallBackShow = null;
        CallBackHide = null;
        Type = type;
        CallBackShow = onShow;
        CallBackHide = onHide;
    }

    public void CallBackCountDownBegin()
    {
        MainPanel.SetActive(value: false);
    }

    public void CallBackCountDownEnd()
    {
        // Time scale goes back to 1 and paused audio resumes before the dialog closes, so the game
        // continues normally afterwards.
        Time.timeScale = 1f;
        FMODAudioPlayer.SharedInstance().ResumeAllAudioEffect();
        FMODAudioPlayer.SharedInstance().ResumeBackgroundMusic();
        UIPanelManager.Instance.CloseUI("UICapture");
    }

    private void Update()
    {
        CountDownObj.UpdateCountDown();
    }

    public void PlayCountDown()
    {
        CountDownObj.PlayCountDown();
    }

    public void SetDisplayPanelScreenShotTexture(Texture2D tex)
    {
        // The show callback runs before the panels switch, so the caller can react before the
        // screenshot becomes visible.
        if (CallBackShow != null)
        {
            CallBackShow();
        }
        // The display panel and the share panel are kept mutually exclusive; the share setter
        // below does the opposite swap.
        displayPanel.SetActive(value: true);
        shareInfor.SetActive(value: false);
        displayPanelScreenShot.mainTexture = tex;
        // MarkAsChanged makes NGUI rebuild the widget so that the new texture is actually drawn.
        displayPanelScreenShot.MarkAsChanged();
    }

    public void SetShareInfofScreenShotTexture(Texture2D tex)
    {
        Debug.LogError(tex.name);
        displayPanel.SetActive(value: false);
        shareInfor.SetActive(value: true);
        shareInforScreenShot.mainTexture = tex;
        shareInforScreenShot.MarkAsChanged();
    }

    public void OnClickClose()
    {
        if (CallBackHide != null)
        {
            CallBackHide();
        }
        if (Type != CAPTURE_TYPE.None)
        {
            UIPanelManager.Instance.CloseUI("UICapture");
        }
    }

    private void OnCapture()
    {
        Debug.Log("OnCapture");
    }

    private int GetScore()
    {
        // The score is StarValue × StarScoreWeight × total stars, plus the endless best clamped to
        // [0, EndlessHightestScore] × EndlessScoreWeight. For example, 10 × 1 × 30 stars gives
        // 300, and a best of 5000 capped at 4000 with weight 2 gives 8000, for a total of 8300;
        // the (int) cast drops any fraction.
        return (int)(ProxyManager.dataConfigDataProxy.StarValue * ProxyManager.dataConfigDataProxy.StarScoreWeight * ProxyManager.cottageGameDataProxy.GetStarSumOfGame() + Mathf.Clamp(ProxyManager.cottageGameDataProxy.GetInfinteLevelHighestScore(), 0, ProxyManager.dataConfigDataProxy.EndlessHightestScore) * ProxyManager.dataConfigDataProxy.EndlessScoreWeight);
    }

    private void SetGradeSpr(int _score)
    {
        // The bands are [0, D], (D, C], (C, B], (B, A] and above A, which map to D, C, B, A and S.
        // For example, with D = 100 and C = 200, a score of 150 gives share_C. A negative score
        // matches no band and leaves the sprite unchanged.
        if (_score >= 0 && _score <= ProxyManager.dataConfigDataProxy.GrandScore_D)
        {
            spr_grade.spriteName = "share_D";
        }
        else if (_score > ProxyManager.dataConfigDataProxy.GrandScore_D && _score <= ProxyManager.dataConfigDataProxy.GrandScore_C)
        {
            spr_grade.spriteName = "share_C";
        }
        else if (_score > ProxyManager.dataConfigDataProxy.GrandScore_C && _score <= ProxyManager.dataConfigDataProxy.GrandScore_B)
        {
            spr_grade.spriteName = "share_B";
        }
        else if (_score > ProxyManager.dataConfigDataProxy.GrandScore_B && _score <= ProxyManager.dataConfigDataProxy.GrandScore_A)
        {
            spr_grade.spriteName = "share_A";
        }
        else if (_score > ProxyManager.dataConfigDataProxy.GrandScore_A)
        {
            spr_grade.spriteName = "share_S";
        }
    }

    public void ClearnTexture()
    {
        // Only the display-panel texture is released; the share-panel texture keeps its reference.
        displayPanelScreenShot.mainTexture = null;
    }

    public void DisableDisplayerObj()
    {
        displayPanel.SetActive(value: false);
    }

    public void ShowShareInfoObj()
    {
        shareInfor.SetActive(value: true);
    }

    public bool IsShowShareInfoObj()
    {
        // activeInHierarchy is false whenever an ancestor is inactive, even if shareInfor itself
        // is set active.
        return shareInfor.activeInHierarchy;
    }
}
