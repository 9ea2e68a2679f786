using UnityEngine;

/// <summary>
/// Marks a level object that DoRecord can save and rebuild from its prefab id.
/// </summary>
public class RecordInfo : MonoBehaviour
{
    public int prefabId;

    public RecordData Serialized()
    {
        RecordData data = new RecordData();
        data.prefabId = prefabId;
        data.position = transform.localPosition;
        data.eulerAngles = transform.localEulerAngles;
        data.scale = transform.localScale;
        return data;
    }

    public void Deserialize(RecordData data)
    {
        prefabId = data.prefabId;
        transform.localPosition = data.position;
        transform.localEulerAngles = data.eulerAngles;
        transform.localScale = data.scale;
    }
}
