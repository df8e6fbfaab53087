using UnityEngine;

/// <summary>
/// Tweens the screen tint of a camera effect from startColor to finalColor (read by the camera's
/// image effect as color).
/// </summary>
public class TweenOnRenderImage : UITweener
{
    public Color startColor = Color.white;
    public Color finalColor = Color.white;
    public Color color = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = Color.Lerp(startColor, finalColor, factor);
    }
}
