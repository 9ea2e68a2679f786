/*
 * Tutorial hint pointer. SetFinger applies a TipInfo: it toggles the card highlight and, when
 * there is tip text, clones a text box under the given parent and plays the matching voice clip.
 * OnDisable stops that voice, destroys the clone and then destroys this object, so each pointer is
 * used once.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TipInfo
{
    public Transform FingerParent;          //手指父级节点
    public float destoryTm = -1f;           //自动销毁设置
    public bool showLight;                  //是否显示背景光效
    public string tip;                      //文字提示
    public Transform TipParent;             //文字提示的父级节点
    public Transform TipBrother;            //文字提示的兄弟节点
    /// <summary>
    /// Local position of the clone within TipParent.
    /// </summary>
    public Vector3 tipPos;                  //提示文字框的位置（可能需要调整）

    public AudioClip audioClip;             //背景语言对应的语音
}

public class FingerTip : MonoBehaviour
{
    /// <summary>
    /// 9宫格是哪张卡片，要不要圈起来
    /// </summary>
    public Transform teachLightTF;
    /// <summary>
    /// 提示小手指
    /// </summary>
    public GameObject tipObj;

    GameObject tipClone;
    TipInfo curTipInfo;

    /// <summary>
    /// 定义小手指的函数 curTipinfo的定义
    /// </summary>
    /// <param name="tipInfo">Tip info.</param>
    public void SetFinger(TipInfo tipInfo)
    {
        // When this object is inactive, nothing is applied and curTipInfo keeps its previous
        // value.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        

        tipClone = null;
        curTipInfo = tipInfo;

        //圈起来
        teachLightTF.gameObject.SetActive(curTipInfo.showLight);

        // An empty tip leaves the highlight set but creates no text box and plays no voice.
        if (string.IsNullOrEmpty(curTipInfo.tip)) return;

        //克隆文本
        tipClone = Instantiate(tipObj,Vector3.zero,Quaternion.identity)as GameObject;

        tipClone.transform.SetParent(curTipInfo.TipParent);
        tipClone.transform.localPosition = curTipInfo.tipPos;
        tipClone.transform.localScale = Vector3.one;

        // Places the clone directly after TipBrother among its siblings, so it draws just above
        // that node in UI order.
        if (curTipInfo.TipBrother) tipClone.transform.SetSiblingIndex(curTipInfo.TipBrother.GetSiblingIndex() + 1);

        tipClone.GetComponentInChildren<Text>().text = curTipInfo.tip;

        SoundManager.self.SetPlaySpeakAC(curTipInfo.audioClip);
    }

    void OnDisable()
    {
        if(curTipInfo != null && curTipInfo.audioClip != null)
        {
            SoundManager.self.SetStopSpeakAC();
        }

        if (tipClone) Destroy(tipClone);

        // Destroying itself here means disabling the pointer removes it for good.
        Destroy(gameObject);
    }
}
