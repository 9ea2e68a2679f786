/*
 * Fades the _TintColor of the listed renderers with DOTween over continueTm seconds on enable,
 * either to transparent white or back to the colour captured in Awake; on disable it kills the
 * tweens and snaps each material back to its captured colour.
 */
using UnityEngine;
using DG.Tweening;

public class FadeHide : MonoBehaviour
{
    public bool isHide;
    public float continueTm;
    public Renderer[] renderers;
    Color[] oriColors;

    void Awake()
    {
        oriColors = new Color[renderers.Length];
        for (int i = 0; i < oriColors.Length; i++)
        {
            // Materials without _TintColor store transparent white, which OnDisable writes back.
            if (renderers[i].material.HasProperty("_TintColor"))
                oriColors[i] = renderers[i].material.GetColor("_TintColor");
            else
                oriColors[i] = new Color(1, 1, 1, 0);
        }
    }

    void OnEnable()
    {
        SetHide(isHide);
    }

    void SetHide(bool isHide)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].material.HasProperty("_TintColor"))
            {
                if (isHide)
                    renderers[i].material.DOColor(new Color(1, 1, 1, 0), "_TintColor", continueTm);
                else
                    renderers[i].material.DOColor(oriColors[i], "_TintColor", continueTm);
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            // DOKill(false) stops the tween without completing it, so the SetColor below is the
            // final value.
            renderers[i].material.DOKill(false);
            renderers[i].material.SetColor("_TintColor", oriColors[i]);
        }
    }
}
