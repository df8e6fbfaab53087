using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Game helpers: text, save, local clock, ads and small popups.
/// </summary>
public class Utility
{
    #region text
    /// <summary>
    /// Text of the loaded text set; the set is loaded on first use in the language
    /// LanguageManager picks (English before it exists).
    /// </summary>
    public static string GetString(TEXT_DEFINES.ID id)
    {
        ExternalTextManager manager = ExternalTextManager.GetSingleton();
        if (!manager.Ready)
        {
            int language = LanguageManager.IsInitialized() ? LanguageManager.GetSingleton().GetLanguageIndex() : ExternalText.LANGUAGE_ENGLISH;
            manager.LoadBaseTextSet(language);
        }
        return manager.GetString(0, (int)id);
    }

    public static void ShowPopMessage(TEXT_DEFINES.ID id)
    {
        UIUtility.PopupConfirm(GetString(id), null);
    }

    /// <summary>
    /// Discount shown on a price: 80 (percent of the price) gives "-20%".
    /// </summary>
    public static string GetDiscountText(int discount)
    {
        return "-" + (100 - discount) + "%";
    }

    /// <summary>
    /// Currency sign put before a price from the table when the store gives none.
    /// </summary>
    public static string Currency()
    {
        return "$";
    }
    #endregion

    #region save
    public static void SaveData()
    {
        PlayerDataPrefs.GetSingleton().SavePlayerData();
    }

    public static bool FileExists(string filePath)
    {
        return File.Exists(filePath);
    }
    #endregion

    #region time
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

    /// <summary>
    /// Device clock in whole seconds since 1970-01-01 (local time).
    /// </summary>
    public static long GetCurrentLocalTime()
    {
        return (long)(DateTime.Now - Epoch).TotalSeconds;
    }

    /// <summary>
    /// Same clock as GetCurrentLocalTime, in seconds.
    /// </summary>
    public static long GetCurrentLocalSecTime()
    {
        return GetCurrentLocalTime();
    }

    public static void GetCurrentDate(out int year, out int month, out int day)
    {
        DateTime now = DateTime.Now;
        year = now.Year;
        month = now.Month;
        day = now.Day;
    }

    /// <summary>
    /// Splits a time in milliseconds into days, hours, minutes, seconds and milliseconds.
    /// </summary>
    public static void FormatTime(long time, out long day, out long hour, out long minute, out long second, out long msecond)
    {
        msecond = time % 1000;
        long seconds = time / 1000;
        second = seconds % 60;
        minute = seconds / 60 % 60;
        hour = seconds / 3600 % 24;
        day = seconds / 86400;
    }
    #endregion

    #region cottages
    /// <summary>
    /// Cottages numbered x006 that are not music levels (the hidden level 6006).
    /// </summary>
    public static bool ExceptCottageId(int cottageId)
    {
        return cottageId == GameDefine.COTTAGE_ID_6006;
    }
    #endregion

    #region ads
    private static bool IsAdRemoved()
    {
        return PlayerDataPrefs.GetSingleton().GetPlayerData().NoAds == 1
            || (ProxyManager.playerDataProxy != null && ProxyManager.playerDataProxy.IsActivateVIP());
    }

    /// <summary>
    /// A full-screen video without reward (after a revive); none when ads are removed or for VIP.
    /// isCanSwitchMusic false keeps the music playing until the ad pauses it.
    /// </summary>
    public static void PlayVideoAd(WAY_OF_WATCH way, bool isCanSwitchMusic = true)
    {
        if (IsAdRemoved() || !AdNetworksManager.IsInitialized())
        {
            return;
        }
        if (!AdNetworksManager.GetSingleton().IsAvailable(AD_TYPE.Interstitial, way))
        {
            return;
        }
        if (isCanSwitchMusic)
        {
            FMODAudioPlayer.SharedInstance().PauseBackgroundMusic();
        }
        AdNetworksManager.GetSingleton().Show(AD_TYPE.Interstitial, way);
    }

    /// <summary>
    /// An interstitial every GameDefine.AD_NON_REWARD_VIDEO_FREQUENCY returns to the town.
    /// </summary>
    public static void ShowNonRewardAd()
    {
        if (IsAdRemoved() || !AdNetworksManager.IsInitialized())
        {
            return;
        }
        if (BattleManager.NonRwardAdWatchCount % GameDefine.AD_NON_REWARD_VIDEO_FREQUENCY == 0
            && AdNetworksManager.GetSingleton().IsAvailable(AD_TYPE.Interstitial, WAY_OF_WATCH.Interstitial))
        {
            AdNetworksManager.GetSingleton().Show(AD_TYPE.Interstitial, WAY_OF_WATCH.Interstitial);
        }
        BattleManager.NonRwardAdWatchCount++;
    }

    /// <summary>
    /// The connecting overlay while an ad gets ready; the ad's show callbacks close it.
    /// </summary>
    public static void ShowConnectionForAdPrepare()
    {
        if (HttpNetManager.Instance != null)
        {
            HttpNetManager.Instance.NetConnectingState = 0;
        }
        UIPanelManager.Instance.OpenUI(UINetConnecting.UIName);
    }

    public static void CloseConnecting(PBMessage.MsgType type)
    {
        UIPanelManager.Instance.CloseUI(UINetConnecting.UIName);
        if (HttpNetManager.Instance != null)
        {
            HttpNetManager.Instance.NetConnectingState = 0;
        }
    }
    #endregion

    #region app
    /// <summary>
    /// Opens the rate-us dialog, once a battle (RateUsCancel, cleared as a level loads); false when
    /// it could not open.
    /// </summary>
    public static bool PopUpRateUs()
    {
        if (!UIPanelManager.Instance.OpenUI(UIConfirm.UIRATEUSName))
        {
            return false;
        }
        DriverManager.RateUsCancel = true;
        return true;
    }

    public static void OpenDownloadURL()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(GameDefine.APP_STORE_DOWNLOAD_URL);
        }
        else
        {
            Application.OpenURL(GameDefine.GOOGLE_PLAY_DOWNLOAD_URL);
        }
    }

    public static void Quit()
    {
        Application.Quit();
    }
    #endregion
}
