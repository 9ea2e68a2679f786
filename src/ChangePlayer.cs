/*
 * Acts as a one-shot trigger. When the player or pet enters the collider, it may start the
 * mid-chapter story dialog, then destroys its own object.
 */
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// 换人
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ChangePlayer : MonoBehaviour {

    void Awake()
    {
    }
	
	//当另一对象碰撞自己时
	void OnTriggerEnter(Collider other)
	{
        if (other.gameObject.layer == ConstData.PlayerLayer || other.gameObject.layer == ConstData.PetLayer)
        {
            // The story starts only when savePassChapterI is -1 and GetIsCanTemUse(3) holds. In
            // every other case the object is still destroyed below.
            if (DataManager.Instance.savePassChapterI == -1 && SceneManager.Instance.GetIsCanTemUse(3))
            {
                //有剧情就开始剧情，没有就不
                StoryDialogMgr.self.storyDialog[0].beShow = false;
                Dialog resultD = StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterMiddle);
                if (resultD != null)
                {
                    // Camera mode 2 shows the 3D dialog panel before the dialog is initialized and
                    // the game UI is hidden.
                    Canvas3DManager.Instance.ChangeCamera(2);
                    PanelDialog.self.Init(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterMiddle);
                    Singleton<UIManager>.mInstance.panelGame.HideAllUI(true);
                }
            }
            Destroy(this.gameObject);
            return;
		}
	}

    [Conditional("UNITY_EDITOR")]
    void Check()
    {
        if (gameObject.layer != ConstData.ShieldLayer)
        {
            UnityEngine.Debug.LogError(gameObject.name + "的layer层级设为Shield层");
        }
    }
}
