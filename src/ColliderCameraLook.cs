/*
 * Runs a one-time camera cut when the player first enters this trigger. The camera is sent to a
 * point offset from target, now or after delayTm, using the go, stay and back times. The player's
 * movement is frozen, and stopPlayerTF is hidden once stayTm has passed.
 */
using UnityEngine;

public class ColliderCameraLook : MonoBehaviour
{
    public Transform target;
    public float delayTm;
    public float goTm = 1;
    public float stayTm;
    public float backTm = 1;
    bool isColliderOnce;

    public Vector3 addPos;
    Vector3 targetPos;
    public Vector3 targetRot;
    public Transform stopPlayerTF;


    void Awake()
    {
        isColliderOnce = false;
        // Worked out once, in target's local space: addPos (0,2,0) is 2 units along target's up.
        // Moving target later does not change the camera goal.
        targetPos = target.TransformPoint(addPos);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != ConstData.PlayerLayer)
        {
            return;
        }
        if (isColliderOnce)
        {
            return;
        }

        // The organ tip is shown and saved once, only when savePassChapterI is 1 and
        // selectChapterI is 2.
        if (DataManager.Instance.savePassChapterI == 1 && DataManager.Instance.selectChapterI == 2 && DataManager.Instance.isOrganTip == false)
        {
            DataManager.Instance.isOrganTip = true;
            DataManager.Instance.SetSaveData();
            UIManager.Instance.panelGame.SetOrganTip();
        }

        // Set before any camera call, so a second entry is ignored even while a delayed move is
        // still pending.
        isColliderOnce = true;

        if (delayTm > 0)
        {
            // The delay runs on the shared CoroutineController rather than this component, and
            // CameraManager is checked again when it fires.
            Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () =>
            {
                if (CameraManager.Instance)
                    CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm);
            }, delayTm);
        }
        else
        {
            if (CameraManager.Instance)
                CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm, goTm, backTm);
        }

        // A negative stayTm leaves the player free to move.
        if (stayTm >= 0)
        {
            Player.Instance.SetMove(false);
        }
        if (stopPlayerTF != null)
        {
            // Counted from the trigger, not from the end of delayTm.
            Tool.SetCoroutine(this,()=>{
                stopPlayerTF.gameObject.SetActive(false);
            } ,stayTm);
        }
    }
}
