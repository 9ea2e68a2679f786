/*
 * Serializable settings for one camera effect. VisibilityWithEnum ties the shake fields to
 * CameraEffect.Shake and the lens fields to CameraEffect.Lens.
 */
using UnityEngine;


[System.Serializable]
public class CameraEffects
{
    public CameraEffect cameraEffect;
    [VisibilityWithEnum("cameraEffect", true, (int)CameraEffect.Shake)]
    public CameraShakeType shakeType;
    [VisibilityWithEnum("cameraEffect", true, (int)CameraEffect.Shake)]
    public float sharkStrength, sharkDuration;
    [VisibilityWithEnum("cameraEffect", true, (int)CameraEffect.Lens)]
    public float cameraWidth, cameraHeigh, cameraDistance;
}
