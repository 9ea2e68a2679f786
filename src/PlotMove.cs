/*
 * On the first trigger entry by a collider carrying a Player, passes moveType and goalTF's
 * position to SetPlayerPlotMove; later entries do nothing.
 */
using UnityEngine;

public class PlotMove : MonoBehaviour
{
    public PlotMoveType moveType;
    public Transform goalTF;
    bool isOn;

    void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<Player>() != null && !isOn)
        {
            other.GetComponent<Player>().SetPlayerPlotMove(moveType, goalTF.position);
            isOn = true;
        }
    }
}
