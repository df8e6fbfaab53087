/*
 * Panel with a single back button. Start hooks the button so a click closes this panel by its
 * UIName.
 */
using Ghost.ScenesUtils;
using UnityEngine;
using Ghost.Utils;

public class UIPlot : UIPanelBase
{
	public const string UIName = "UIPlot";

    public UIButton mBack;

    #region Override
    public override string GetUIName()
    {
        return UIName;
    }
    #endregion

    #region MonoBehaviour Callbacks
    // Use this for initialization
    void Start()
    {
        EventDelegate.Add(mBack.onClick, OnClickBack);
    }

    void OnClickBack()
    {
        UIPanelManager.Instance.CloseUI(UIName);
    }
    #endregion
}
