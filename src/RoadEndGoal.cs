using UnityEngine;

public class RoadEndGoal:MonoBehaviour
{
    /// <summary>
    /// Latched so the goal is only reported once per instance.
    /// </summary>
    private bool isOnTriggle;
    void OnTriggerEnter(Collider other)
    {
        if (!isOnTriggle&&other.CompareTag("Player"))
        {
            isOnTriggle = true;
            LevelManger.Instance.IsRechiveGoal = true;
        }
    }
}
