/*
 * Clickable entry that sets the battle mode to mMode, then opens the map for Common, the plot
 * popup for UnLimited, and nothing more for Activity.
 */
using Ghost.Utils;
using UnityEngine;

public class UIPlotElement:MonoBehaviour
{
    public BattleMode mMode;
    void OnClick()
    {
        BattleManager.GetSingleton().SetBattleMode(mMode);
        switch (mMode)
        {
            case BattleMode.Common:
                UIUtility.OpenUIMap();
                break;
            case BattleMode.Activity:
                break;
			case BattleMode.UnLimited:
				UIPanelManager.Instance.OpenUI("UIPlot_popup");
				break;
        }
    }
}
