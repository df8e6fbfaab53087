using UnityEngine;

/// <summary>
/// State of a "watch an ad" button: enabled while an ad can be watched, greyed out otherwise.
/// </summary>
public class AdButtonState : MonoBehaviour
{
    public UIButton mButton;

    void Awake()
    {
        if (mButton == null)
        {
            mButton = GetComponent<UIButton>();
        }
    }

    public void SetEnable()
    {
        SetState(true);
    }

    public void SetDisable()
    {
        SetState(false);
    }

    private void SetState(bool enable)
    {
        if (mButton != null)
        {
            mButton.isEnabled = enable;
        }
    }
}
