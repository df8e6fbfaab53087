/*
 * Shows a tip marker when the summed func-tip counts for the listed types are above zero. The
 * count is recomputed on each enable, and a UITweener on the same object, if present, is replayed
 * when the marker shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFuncTip : MonoBehaviour
{

    public GameObject mTipObj;
    public List<FuncTipType> mTipTypes = null;

    UITweener tweener;

    void Awake()
    {
        tweener = GetComponent<UITweener>();
    }

    void OnEnable()
    {
        RefreshView();
    }

    public void RefreshView()
    {
        int count = 0;
        // mTipTypes defaults to null and is looped over without a check, so it must be assigned.
        for (int i = 0; i < mTipTypes.Count; ++i)
        {
            count += ProxyManager.funcTipsDataProxy.GetTipCount(mTipTypes[i]);
        }
        Activate(count > 0);
    }

    public void Activate(bool activate)
    {
        mTipObj.SetActive(activate);
        if (activate && tweener != null)
        {
            tweener.PlayForward();
            // Calling ResetToBeginning after PlayForward restarts the tween from its first frame.
            tweener.ResetToBeginning();
        }
    }
}
