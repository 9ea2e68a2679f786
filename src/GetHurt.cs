/*
 * Places a damage-number popup above the player's head in UI-camera space, plays a facing
 * animation and hides itself after showTime. SetImaNum fills the digit images from a sprite set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetHurt : MonoBehaviour
{
    public float showTime;
    public Image[] imgNum;
    public Sprite[] spNum;
    public Animator myAnimator;
    private bool isStarted;
    void Awake()
    {

    }
    void OnEnable()
    {
        // isStarted stops the first enable from running SetInit ahead of Start; later re-enables
        // run it again.
        if (isStarted)
        {
            SetInit();
        }
    }
    // Use this for initialization
    void Start()
    {
        isStarted = true;
        SetInit();
    }
    private void SetInit()
    {

        if (myAnimator != null)
        {
            // The clip is opposite to the player's facing: looking right plays "LeftDown".
            string aniKey = Player.Instance.isLookRight ? "LeftDown" : "RightDown";
            myAnimator.Play(aniKey);
        }

        Transform pT = Player.Instance.curTransform;
        // Without a main camera the popup cannot be placed, so only the timed hide is scheduled.
        if (Camera.main == null)
        {
            Tool.SetCoroutine<GetHurt>(this, () =>
            {
                transform.DOKill();
                this.gameObject.SetActive(false);
            }, showTime, true);
            return;
        }

        // The anchor is the player's position raised by the controller height times localScale.x,
        // projected to screen space and then back to world space through the UI camera.
        Vector3 sP = Camera.main.WorldToScreenPoint(pT.position + new Vector3(0, Player.Instance.GetComponent<CharacterController>().height * Player.Instance.transform.localScale.x, 0));
        sP = CameraManager.Instance.UICamera.ScreenToWorldPoint(sP);
        sP.z = 1;
        transform.position = sP;
        Tool.SetCoroutine<GetHurt>(this, () =>
        {
            transform.DOKill();
            this.gameObject.SetActive(false);
        }, showTime, true);
    }
    public void SetImaNum(int num)
    {
        if (num > 99999)
        {
            num = 99999;
        }
        else if (num < 0)
        {
            num = 0;
        }

        //设置伤害数值
        for (int i = 0; i < imgNum.Length; i++)
        {
            imgNum[i].gameObject.SetActive(false);
        }
        if (num == 0)
        {
            this.gameObject.SetActive(false);
            return;
        }
        // The digit count is floor(log10)+1, and the most significant digit goes in imgNum[0]; for
        // example, 352 sets imgNum[2]=2, imgNum[1]=5, imgNum[0]=3.
        for (int i = 0; i < (int)Mathf.Log10(num) + 1; i++)
        {
            imgNum[(int)Mathf.Log10(num) - i].gameObject.SetActive(true);
            imgNum[(int)Mathf.Log10(num) - i].overrideSprite = spNum[num / (int)Mathf.Pow(10, i) % 10];
        }
    }
}
