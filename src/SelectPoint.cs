using UnityEngine;

public class SelectPoint : MonoBehaviour
{
    public Transform[] pointsTF;
    /// <summary>
    /// Shows child 1 only on the chosen point; an index past the end leaves all points on child 0.
    /// </summary>
    public void setPointIndex(int index)
    {
        hidePoints();
        if (index < pointsTF.Length)
        {
            pointsTF[index].GetChild(0).gameObject.SetActive(false);
            pointsTF[index].GetChild(1).gameObject.SetActive(true);
        }
    }

    private void hidePoints()
    {
        for (int i = 0; i < pointsTF.Length; i++)
        {
            pointsTF[i].GetChild(0).gameObject.SetActive(true);
            pointsTF[i].GetChild(1).gameObject.SetActive(false);
        }
    }
}
