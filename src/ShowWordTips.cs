/*
 * Plays one floating text tip. It sets the text, drops the tip 100 units, then moves it up 400
 * units over one second. It then fades the tip out, hides it and calls the end action, which
 * PanelShowTips uses to recycle it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShowWordTips : MonoBehaviour
{
    public RectTransform thisTF;
    public Text wordTip;
    private Action endAction;

    public void ShowWordTip(string tip, Action action)
    {
        gameObject.SetActive(true);
        // Lowering by 100 before the rise means a tip starting at y 0 travels from -100 to 300.
        thisTF.anchoredPosition3D = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y - 100, thisTF.anchoredPosition3D.z);
        wordTip.text = tip;
        endAction = action;
        transform.GetComponent<CanvasGroup>().alpha = 1.0f;
        StartCoroutine(wordAni());
    }

    IEnumerator wordAni()
    {
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D + Vector3.up * 400, 1f);
        // The wait lasts as long as the move tween, so the fade starts once the rise is done.
        yield return StartCoroutine(DataManager.Instance.GameDelayTime(1f));

        transform.GetComponent<CanvasGroup>().alpha = 1;
        while (transform.GetComponent<CanvasGroup>().alpha > 0.0f)
        {
            // Alpha drops by 0.05 per frame, so the fade takes 20 frames whatever the frame rate.
            transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            yield return null;
        }
        yield return StartCoroutine(DataManager.Instance.GameDelayTime(0.3f));
        thisTF.gameObject.SetActive(false);
        if (endAction != null)
        {
            endAction();
        }
    }
}
