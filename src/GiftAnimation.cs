/*
 * Each time the object is enabled, it tweens its scale to targetScale over duation seconds,
 * ignoring the time scale.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 大小变化的效果
/// </summary>
public class GiftAnimation : MonoBehaviour
{
    public Vector3 targetScale = Vector3.one;
    public float duation = 1;//时长

    private void OnEnable()
    {
        transform.DOScale(targetScale, duation).SetUpdate(true);
    }
}
