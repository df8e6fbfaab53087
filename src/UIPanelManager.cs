using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens panels by name: the first use loads the view "UI/" + name and instantiates it under the UI
/// root (this object); closing hides the panel and keeps it for the next open. The open panels are
/// kept in opening order, the last one holding the focus.
/// </summary>
public class UIPanelManager : MonoBehaviour
{
    public const string UIRootName = "UIRoot";
    public const string ViewFolder = "UI/";

    public static UIPanelManager Instance { get; private set; }

    private Dictionary<string, UIPanelBase> mPanels = new Dictionary<string, UIPanelBase>();
    private List<UIPanelBase> mOpened = new List<UIPanelBase>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Shows the panel above the others. False when it has no view or is open already; an open
    /// panel plays its opening again (the shop takes the tab asked for).
    /// </summary>
    public bool OpenUI(string name)
    {
        UIPanelBase panel = LoadPanel(name);
        if (panel == null)
        {
            return false;
        }
        RemoveDead();
        if (mOpened.Contains(panel))
        {
            panel.PlayOpenAnim();
            return false;
        }

        UIPanelBase lastTop = GetTop();
        mOpened.Add(panel);
        panel.transform.SetAsLastSibling();
        panel.gameObject.SetActive(true);

        if (lastTop != null)
        {
            lastTop.OnFocusStateChange(false, panel);
        }
        panel.OnFocusStateChange(true, panel);
        panel.PlayOpenAnim();
        return true;
    }

    public void CloseUI(string name)
    {
        UIPanelBase panel;
        if (!mPanels.TryGetValue(name, out panel) || panel == null)
        {
            return;
        }
        RemoveDead();
        if (!mOpened.Contains(panel))
        {
            return;
        }

        bool wasTop = GetTop() == panel;
        mOpened.Remove(panel);
        panel.SetClosed();
        panel.gameObject.SetActive(false);

        UIPanelBase top = GetTop();
        if (wasTop && top != null)
        {
            top.OnFocusStateChange(true, panel);
        }
    }

    /// <summary>
    /// Loads and instantiates the panel ahead of use, hidden.
    /// </summary>
    public void PreloadUI(string name)
    {
        UIPanelBase panel = LoadPanel(name);
        if (panel != null && !mOpened.Contains(panel))
        {
            panel.gameObject.SetActive(false);
        }
    }

    public bool IsUIOpened(string name)
    {
        UIPanelBase panel;
        return mPanels.TryGetValue(name, out panel) && panel != null && mOpened.Contains(panel);
    }

    /// <summary>
    /// Destroys every panel, open or kept (a scene switch). At once, so that a panel loaded again
    /// right after is the only one its class knows.
    /// </summary>
    public void RemoveAllUI()
    {
        List<UIPanelBase> panels = new List<UIPanelBase>(mPanels.Values);
        mPanels.Clear();
        mOpened.Clear();
        foreach (UIPanelBase panel in panels)
        {
            if (panel != null)
            {
                DestroyImmediate(panel.gameObject);
            }
        }
    }

    /// <summary>
    /// The name of the topmost open main panel, or an empty string.
    /// </summary>
    public string GetCurMainUIName()
    {
        RemoveDead();
        for (int i = mOpened.Count - 1; i >= 0; i--)
        {
            if (mOpened[i].IsMainUI)
            {
                return mOpened[i].GetUIName();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// The loaded panel of that name (open or kept hidden), or null.
    /// </summary>
    public UIPanelBase GetUI(string name)
    {
        UIPanelBase panel;
        if (mPanels.TryGetValue(name, out panel) && panel != null)
        {
            return panel;
        }
        return null;
    }

    /// <summary>
    /// The open panels, bottom to top.
    /// </summary>
    public List<UIPanelBase> GetOpenedUI()
    {
        RemoveDead();
        return new List<UIPanelBase>(mOpened);
    }

    internal void Forget(UIPanelBase panel)
    {
        mOpened.Remove(panel);
        List<string> names = new List<string>();
        foreach (KeyValuePair<string, UIPanelBase> pair in mPanels)
        {
            if (pair.Value == panel)
            {
                names.Add(pair.Key);
            }
        }
        foreach (string key in names)
        {
            mPanels.Remove(key);
        }
    }

    private UIPanelBase LoadPanel(string name)
    {
        UIPanelBase panel;
        if (mPanels.TryGetValue(name, out panel) && panel != null)
        {
            return panel;
        }

        GameObject prefab = Resources.Load<GameObject>(ViewFolder + name);
        if (prefab == null)
        {
            Debug.LogWarning("no view for panel " + name);
            return null;
        }
        GameObject obj = Instantiate(prefab, transform);
        obj.name = name;
        panel = obj.GetComponent<UIPanelBase>();
        if (panel == null)
        {
            Debug.LogError("view " + name + " has no panel component");
            Destroy(obj);
            return null;
        }
        mPanels[name] = panel;
        return panel;
    }

    private UIPanelBase GetTop()
    {
        return mOpened.Count > 0 ? mOpened[mOpened.Count - 1] : null;
    }

    /// <summary>
    /// Drops panels destroyed by their own code (a start screen destroys itself).
    /// </summary>
    private void RemoveDead()
    {
        mOpened.RemoveAll(p => p == null);
    }
}
