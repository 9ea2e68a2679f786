/*
 * Queues text tips and releases them one at a time, at least showWordCD seconds apart. Each tip is
 * spawned from the UI pool as a ShowWordTips child at rectTrans's x and y. Spawned tips are
 * tracked until their animation callback fires or their parent goes inactive, and are then
 * recycled. The panel switches itself off when nothing is queued or showing. ShowWordTips turns it
 * back on, which restarts Update.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelShowTips : MonoBehaviour
{
    public RectTransform rectTrans;
    public GameObject showWordTips;

    public float showWordCD = 0.2f;
    /// <summary>
    /// Tool.time at which the next queued word may spawn; 0 lets the first word go at once.
    /// </summary>
    private float showWordTm = 0;

    //UI脱离层级  飘字待释放名单
    private List<GameObject> specialAniList = new List<GameObject>();

    private List<string> words = new List<string>();

    void Update()
    {
        if (words.Count > 0 && Tool.time >= showWordTm)
        {
            // With a cooldown of 0.2 and a time of 5.0, the next word cannot spawn before 5.2.
            showWordTm = showWordCD + Tool.time;
            SpawnWordTips(words[0]);
            words.RemoveAt(0);
        }
        CheckHide();
    }

    void OnDisable()
    {
        showWordTm = 0;
        // Disabling drops the queue, so words queued before an outside disable are never shown.
        words.Clear();
    }

    public void ShowWordTips(string word)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        words.Add(word);
    }

    //生成特殊动画的UI（UI层级脱离）
    private void SpawnWordTips(string word)
    {
        GameObject go = DataManager.Instance.UIPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform);
        // Only x and y come from rectTrans; z is forced to 0.
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(go);
        gameObject.SetActive(true);
        // When the animation ends, the callback removes the tip from the tracking list and
        // recycles it.
        go.GetComponent<ShowWordTips>().ShowWordTip(word, delegate ()
        {
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        });

    }

    //检查和隐藏 特殊ui动画
    void CheckHide()
    {
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            // A tip whose parent is inactive is recycled here without waiting for its callback.
            if (!go.transform.parent.gameObject.activeSelf)
            {
                specialAniList.Remove(go);
                Pool.SetRecycleOrDestroy(go);
            }
        }
        // The panel hides itself once no tips remain and no words are queued. ShowWordTips turns it on again.
        if (specialAniList.Count <= 0 && words.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    //隐藏所有特殊ui动画
    public void HideAll()
    {
        // Looping backwards keeps removal from shifting entries that have not been visited yet.
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        }
        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
