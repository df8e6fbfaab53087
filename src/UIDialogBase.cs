/*
 * Base class for dialogs with an optional mask object. In Awake it pushes the mask widget's
 * anchors out by 10 on every side. When m_autoContrlMask is set, the mask is shown when the dialog
 * gains focus and hidden when it loses focus.
 */
using UnityEngine;

public abstract class UIDialogBase : UIPanelBase
{
    public GameObject m_objMask;
    public bool m_autoContrlMask = true;

    // Use this for initialization
    protected void Awake()
    {
        base.Awake();
        if (m_objMask != null)
        {
            var maskWidget = m_objMask.GetComponent<UIWidget>();
            if (maskWidget != null)
            {
                //Reset the leftAnchor absolute, add shadow

                maskWidget.leftAnchor.absolute = -10;
                maskWidget.rightAnchor.absolute = 10;
                maskWidget.bottomAnchor.absolute = -10;
                maskWidget.topAnchor.absolute = 10;
            }
        }

    }

    /// <summary>
    /// Losing focus while active hides the mask one frame later through DelayFrameActive, whereas
    /// an inactive dialog hides it at once; gaining focus always shows it immediately.
    /// </summary>
    public override void OnFocusStateChange(bool gotFocus, UIPanelBase ui)
    {
        base.OnFocusStateChange(gotFocus, ui);
        if(m_autoContrlMask && m_objMask != null)
        {
            if (!gotFocus)
            {
                if(gameObject.activeInHierarchy)
                {
                    UIUtility.DelayFrameActive(1, m_objMask, false, this);
                }
                else
                {
                    m_objMask.SetActive(gotFocus);
                }
            }
            else
            {
                m_objMask.SetActive(gotFocus);
            }
        }
    }
}
