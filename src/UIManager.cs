using UnityEngine;

/// <summary>
/// Shows and hides the loading screen (UILoading, from the "UI/UILoading" view) over every panel
/// while a scene switch runs.
/// </summary>
public class UIManager
{
    public const string LoadingViewPath = "UI/UILoading";

    private static UIManager _instance;
    private GameObject mLoading = null;

    public static UIManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new UIManager();
        }
        return _instance;
    }

    public void ShowLoading(bool show)
    {
        if (show)
        {
            if (mLoading == null)
            {
                GameObject prefab = Resources.Load<GameObject>(LoadingViewPath);
                if (prefab == null)
                {
                    Debug.LogWarning("no loading view at " + LoadingViewPath);
                    return;
                }
                mLoading = Object.Instantiate(prefab);
                mLoading.name = prefab.name;
                // Under the UI root, which lives through the level loads.
                if (UIPanelManager.Instance != null)
                {
                    mLoading.transform.SetParent(UIPanelManager.Instance.transform, false);
                }
                else
                {
                    Object.DontDestroyOnLoad(mLoading);
                }
            }
            mLoading.SetActive(true);
        }
        else if (mLoading != null)
        {
            Object.Destroy(mLoading);
            mLoading = null;
        }
    }
}
