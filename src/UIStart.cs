using UnityEngine;

/// <summary>
/// Root of the UI: UIManager puts every panel under this object. It lives across scene loads, so
/// a panel opened in one scene can be closed in the next.
/// </summary>
public class UIStart : MonoBehaviour
{
    public static UIStart instance;

    public Camera UICamera;

    //提示动画，按种类
    public GameObject[] tips;
    public float tipShowTime = 1f;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Plays the tip of that kind (0: upgrade done) at target, restarting it if it is showing, and
    /// hides it after tipShowTime real seconds. A kind with no tip shows nothing.
    /// </summary>
    public void WaitTips(Transform target, int kind)
    {
        if (kind < 0 || kind >= tips.Length)
        {
            return;
        }
        GameObject tip = tips[kind];
        tip.transform.position = target.position;
        tip.SetActive(false);
        tip.SetActive(true);
        Tool.SetCoroutine(this, () => { tip.SetActive(false); }, tipShowTime, true);
    }
}
