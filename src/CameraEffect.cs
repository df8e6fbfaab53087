/*
 * Controls a camera colour effect, also in edit mode: SetColor hands start and end colours to
 * mAnim, and StopCameraEffect disables the component so Unity stops calling OnRenderImage, which
 * copies the image through unchanged.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class CameraEffect : MonoBehaviour {
    public TweenOnRenderImage mAnim;

    bool isForwardPlaying = false;

    public void Play(bool forward)
    {
    }

    public void SetColor(Color _start, Color _end)
    {
        mAnim.startColor = _start;
        mAnim.finalColor = _end;
    }

    public void CameraEffectPlayOver()
    {
        if (!isForwardPlaying)
        {
            StopCameraEffect();
        }
    }

    public void StopCameraEffect()
    {
        enabled = false;
    }

    public void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination);
    }

}
