using UnityEngine;

/// <summary>
/// A saved level object: which prefab, and its local placement under DoRecord.
/// </summary>
[System.Serializable]
public class RecordData
{
    public int prefabId;
    public Vector3 position;
    public Vector3 eulerAngles;
    public Vector3 scale;
}
