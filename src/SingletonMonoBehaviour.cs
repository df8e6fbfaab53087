using UnityEngine;

/// <summary>
/// Base for managers reached through T.Instance: the component that wakes becomes the instance;
/// when none exists yet, Instance creates one on a new object kept through level loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<T>();
            }
            return _instance;
        }
    }

    protected void Awake()
    {
        _instance = (T)this;
    }

    protected void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
