using UnityEngine;

/// <summary>
/// A barrier of the level that LevelManger turns on while the hero attacks or uses a skill, so
/// enemies cannot walk through.
/// </summary>
public class BlockCollider : MonoBehaviour
{
    private Collider blockCollider;

    void Awake()
    {
        blockCollider = GetComponent<Collider>();
        SetBlock(false);
    }

    void OnEnable()
    {
        if (LevelManger.Instance != null)
        {
            LevelManger.Instance.AddToColliders(this);
        }
    }

    void OnDisable()
    {
        if (LevelManger.Instance != null)
        {
            LevelManger.Instance.RemoveCollider(this);
        }
    }

    public void SetBlock(bool isBlock)
    {
        if (blockCollider != null)
        {
            blockCollider.enabled = isBlock;
        }
    }
}
