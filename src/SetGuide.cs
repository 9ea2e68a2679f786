/*
 * On enable, calls guidingLine.SetGuide with target and hands Tool.SetCoroutine a deactivating
 * callback with guidingLine.speed. While isLookat is set, it faces lookatTarget each frame.
 */
using UnityEngine;

public class SetGuide : MonoBehaviour
{
    public GuidingLine guidingLine;
    public Transform target;
    public bool isLookat;
    [VisibilityWithBool("isLookat", true)]
    public Transform lookatTarget;

    private Transform thisTF;

    void Awake()
    {
        thisTF = transform;
    }

    void OnEnable()
    {
        guidingLine.SetGuide(target);
        Tool.SetCoroutine(this, () => gameObject.SetActive(false), guidingLine.speed, false);
    }

    void Update()
    {
        if (!isLookat)
            return;

        thisTF.rotation = Quaternion.LookRotation(lookatTarget.position - thisTF.position);
    }
}
