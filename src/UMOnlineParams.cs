using UnityEngine;

/// <summary>
/// Online parameters. There is no parameter server, so every parameter keeps its default.
/// </summary>
public class UMOnlineParams
{
    private static UMOnlineParams _instance;

    public static UMOnlineParams Instance()
    {
        if (_instance == null)
        {
            _instance = new UMOnlineParams();
        }
        return _instance;
    }

    public void Init()
    {
        Debug.Log("Online params: no server, defaults kept");
    }
}
