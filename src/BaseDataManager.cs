/// <summary>
/// Loads the save. When LoadDataDelay is set, the start screen loads it once its logos are done.
/// </summary>
public class BaseDataManager
{
    private static BaseDataManager _instance;
    public static BaseDataManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new BaseDataManager();
        }
        return _instance;
    }

    public bool LoadDataDelay = false;

    /// <summary>
    /// Reads the save from disk; proxies already built are rebuilt on it.
    /// </summary>
    public void LoadPlayerData()
    {
        PlayerDataPrefs.GetSingleton().LoadPlayerData();
        if (ProxyManager.playerDataProxy != null)
        {
            ProxyManager.InitDataProxy();
        }
    }
}
