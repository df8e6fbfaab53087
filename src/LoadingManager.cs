using UnityEngine;

/// <summary>
/// Starts the scene-switch loaders: a new object with the loader component, kept through the level
/// loads the loader runs, set to Loading_Start and started.
/// </summary>
public class LoadingManager
{
    private static LoadingManager _instance;

    public static LoadingManager GetSingleton()
    {
        if (_instance == null)
        {
            _instance = new LoadingManager();
        }
        return _instance;
    }

    public void LoadTown(bool hasLoadingBar)
    {
        StartLoader<GameLoading>("GameLoading", hasLoadingBar);
    }

    public void LoadBattle(bool hasLoadingBar)
    {
        StartLoader<FightingLoading>("FightingLoading", hasLoadingBar);
    }

    private T StartLoader<T>(string name, bool hasLoadingBar) where T : BasicLoading
    {
        GameObject obj = new GameObject(name);
        // The loader replaces the scene on its way, so it must outlive the level load.
        Object.DontDestroyOnLoad(obj);
        T loader = obj.AddComponent<T>();
        loader.mHasLoadingBar = hasLoadingBar;
        loader.mLoadingState = LoadingState.LoadingState_Loading_Start;
        loader.StartCoroutine(loader.StartLoading());
        return loader;
    }
}
