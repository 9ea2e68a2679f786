using UnityEngine;

/// <summary>
/// One of the two points where tentacles of the spider mother come up; it registers itself with
/// LevelManger in the slot given by index.
/// </summary>
public class TentacleSpawnPos : MonoBehaviour
{
    /// <summary>
    /// Must be 0 or 1.
    /// </summary>
    public int index;

    void Start()
    {
        LevelManger.Instance.AddTentacleSpawnPos(this);
    }
}
