using UnityEngine;

/// <summary>
/// The map's cottage unlock effect: it fades in over the cottage, showing the cottage's number.
/// </summary>
public class UIUnlockCottage : MonoBehaviour
{
    public TweenAlpha twAlpha;
    public UISprite SpriteNumber;

    public void SetNumberSprName(UICottage cottage)
    {
        SpriteNumber.spriteName = cottage.SpriteNumber.spriteName;
    }

    public void StartTween()
    {
        twAlpha.ResetToBeginning();
        twAlpha.PlayForward();
    }
}
