/*
 * Shows a floating status image in UI space. The parameterless overload places the player-miss
 * image above the player, and the other overload places the enemy-miss or defense image above the
 * given enemy. Both convert a raised world point through the main and UI cameras and schedule a
 * self-hide after showTime, skipping placement when there is no main camera.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Miss : MonoBehaviour
{

    public float showTime;
    public Image imgPlayerMiss;
    public Image imgEnemyMiss;
    public Image imgDefense;

    public void SetInit()
    {

        if (Camera.main == null)
        {
            Tool.SetCoroutine<Miss>(this, () =>
            {
                transform.DOKill();
                this.gameObject.SetActive(false);
            }, showTime, true);
            return;
        }
        // The anchor sits 0.3 units above the controller height times localScale.x, which is
        // higher than the damage popup's anchor.
        Vector3 sP = Camera.main.WorldToScreenPoint(Player.Instance.curTransform.position + new Vector3(0, Player.Instance.GetComponent<CharacterController>().height * Player.Instance.transform.localScale.x + 0.3f, 0));
        sP = CameraManager.Instance.UICamera.ScreenToWorldPoint(sP);
        // z is forced to 1 whatever depth the projection returned.
        sP.z = 1;
        transform.position = sP;

        imgPlayerMiss.gameObject.SetActive(true);
        imgEnemyMiss.gameObject.SetActive(false);
        imgDefense.gameObject.SetActive(false);
        Tool.SetCoroutine<Miss>(this, () =>
        {
            transform.DOKill();
            this.gameObject.SetActive(false);
        }, showTime, false);
    }
    public void SetInit(Enemy enemy, int kind)
    {

        Transform pT = enemy.curTransform;
        if (Camera.main == null)
        {
            Tool.SetCoroutine<Miss>(this, () =>
            {
                transform.DOKill();
                this.gameObject.SetActive(false);
            }, showTime, true);
            return;
        }

        Vector3 sP = Camera.main.WorldToScreenPoint(pT.position + new Vector3(0, enemy.GetComponent<CharacterController>().height * enemy.transform.localScale.x + 0.3f, 0));
        sP = CameraManager.Instance.UICamera.ScreenToWorldPoint(sP);
        sP.z = 1;
        transform.position = sP;
        imgPlayerMiss.gameObject.SetActive(false);
        // A kind of 0 selects the enemy-miss image; any other value shows the defense image.
        if (kind == 0)
        {
            imgEnemyMiss.gameObject.SetActive(true);
            imgDefense.gameObject.SetActive(false);
        }
        else
        {
            imgEnemyMiss.gameObject.SetActive(false);
            imgDefense.gameObject.SetActive(true);

        }
        // The player-miss image stays hidden here, so only one of the three images is ever
        // visible.
        Tool.SetCoroutine<Miss>(this, () =>
        {
            transform.DOKill();
            this.gameObject.SetActive(false);
        }, showTime, false);
    }
}
