using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the save: read on first use from Application.persistentDataPath +
/// GameDefine.PLAYER_USER_DATA_PATH, written whole by SavePlayerData (Utility.SaveData).
/// </summary>
public class PlayerDataPrefs
{
    private static PlayerDataPrefs _instance;
    /// <summary>
    /// Created on first call and kept for the whole run.
    /// </summary>
    public static PlayerDataPrefs GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new PlayerDataPrefs();
        }
        return _instance;
    }

    private ISerializeFactory mSerializeFactory = new BinarySerializeFactory();
    private PlayerData mPlayerData;

    public static string GetSavePath()
    {
        // Plain concatenation; persistentDataPath has no trailing slash, so the define must start
        // with one.
        return Application.persistentDataPath + GameDefine.PLAYER_USER_DATA_PATH;
    }

    public PlayerData GetPlayerData()
    {
        if (mPlayerData == null)
        {
            LoadPlayerData();
        }
        return mPlayerData;
    }

    /// <summary>
    /// A missing or unreadable save gives a new player.
    /// </summary>
    public void LoadPlayerData()
    {
        PlayerData data = null;
        // Any read failure is logged and handled like a missing save. The next save then writes
        // over the unreadable file.
        try
        {
            data = mSerializeFactory.CreateSerialize().Deserialize<PlayerData>(GetSavePath());
        }
        catch (Exception e)
        {
            Debug.LogWarning("save not read: " + e.Message);
        }

        if (data == null)
        {
            data = PlayerData.CreateNew();
        }
        // NewDay is reset on every load, read save or new one.
        data.NewDay = 0;
        mPlayerData = data;
    }

    public void SavePlayerData()
    {
        // Nothing is written until the save was loaded or created.
        if (mPlayerData == null)
        {
            return;
        }
        // Does nothing if the folder already exists.
        Directory.CreateDirectory(Application.persistentDataPath);
        mSerializeFactory.CreateSerialize().Serialize(GetSavePath(), mPlayerData);
    }
}
