/*
 * Holds RecordData entries and rebuilds them as child objects loaded from Resources by the prefab
 * name that DoRecordConfig gives for each id. At Awake a coroutine builds the entries one prefab
 * id per frame. Context-menu commands turn child RecordInfo objects into data and back. A further
 * path parents simple single-material objects under one CombineMeshes holder per prefab name and
 * then combines them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class DoRecord : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last DoRecord to wake is the one reachable here.
    /// </summary>
    public static DoRecord Instance;

    public List<RecordData> recordDataList = new List<RecordData>();

    void Awake()
    {
        Instance = this;
        StartCoroutine(LoadByStep());
    }

    IEnumerator LoadByStep()
    {
        // Each pass takes the first entry's id, and InstantiatePrefab removes every entry with
        // that id, including ones whose name lookup failed, so the list shrinks each pass.
        while (recordDataList.Count > 0)
        {
            InstantiatePrefab(recordDataList[0].prefabId);
            // Yielding spreads the loading so that one frame handles one prefab id.
            yield return null;
        }
    }

    /// <summary>
    /// Lets callers poll how much of the stepwise load remains; a null list counts as zero.
    /// </summary>
    public int GetRemainCount()
    {
        return recordDataList != null ? recordDataList.Count : 0;
    }

    void InstantiatePrefab(int prefabId)
    {
        // Walking backwards keeps the remaining indexes valid while RemoveAt shrinks the list.
        for(int i=recordDataList.Count-1;i>=0;i--)
        {
            RecordData data = recordDataList[i];
            if (prefabId != data.prefabId) { continue; }
            var prefabName = DoRecordConfig.getInstance().GetPrefabName(data.prefabId);
            // An empty name marks an unknown id: the entry is logged and dropped, not retried.
            if (string.Empty == prefabName)
            {
                Debug.LogError(string.Format("___error prefabId = {0}", data.prefabId));
                recordDataList.RemoveAt(i);
                continue;
            }

            GameObject goInstantiate = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
            goInstantiate.transform.parent = transform;
            goInstantiate.gameObject.SetActive(true);
            RecordInfo info = goInstantiate.GetComponent<RecordInfo>();
            // Relies on the prefab carrying a RecordInfo that restores its state from the stored
            // data.
            info.Deserialize(data);
            recordDataList.RemoveAt(i);
        }
    }

    [ContextMenu("SerializeObjects")]
    public void SerializeObjects()
    {

        // With the default argument, GetComponentsInChildren skips inactive objects, so only
        // active RecordInfo objects are stored.
        RecordInfo[] infos = GetComponentsInChildren<RecordInfo>();
        if (infos != null && infos.Length > 0)
        {
            // Each object is destroyed right after its data is captured, so a second run finds
            // nothing to add again.
            for(int i=infos.Length-1;i>=0;i--)
            {
                recordDataList.Add(infos[i].Serialized());
                DestroyImmediate(infos[i].gameObject);
            }
        }
    }

    [ContextMenu("DeserializeObjects")]
    public void DeserializeObjects()
    {
        if (recordDataList == null || recordDataList.Count <= 0) { return; }

        for (int i = 0; i < recordDataList.Count; i++)
        {
            var prefabName = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);
            // Unknown ids are only logged here, and the Clear below still discards their data.
            if (string.Empty == prefabName) { Debug.Log(recordDataList[i].prefabId); continue; }

            GameObject goInstantiate = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
            goInstantiate.transform.parent = transform;
            goInstantiate.gameObject.SetActive(true);
            RecordInfo info = goInstantiate.GetComponent<RecordInfo>();
            info.Deserialize(recordDataList[i]);
        }

        recordDataList.Clear();
    }

    void DeserializeObjectsAndUseCombineMeshes()
    {
        if (recordDataList == null || recordDataList.Count <= 0) { return; }

        Dictionary<string, GameObject> combineMeshesGoDic = new Dictionary<string, GameObject>();

        // Objects with children or more than one material go straight under this object. The
        // others are grouped by prefab name under CombineMeshes holders.
        for (int i = recordDataList.Count-1; i >= 0; i-- )
        {
            var prefabName = DoRecordConfig.getInstance().GetPrefabName(recordDataList[i].prefabId);
            if (string.Empty == prefabName) { continue; }

            GameObject goInstantiate = Instantiate(Resources.Load(prefabName, typeof(GameObject))) as GameObject;
            goInstantiate.gameObject.SetActive(true);
            RecordInfo info = goInstantiate.GetComponent<RecordInfo>();
            info.Deserialize(recordDataList[i]);
            recordDataList.RemoveAt(i);

            MeshRenderer goRenderer = goInstantiate.GetComponent<MeshRenderer>();
            if (goInstantiate.transform.childCount > 0 || goRenderer.materials.Length > 1)
            {
                goInstantiate.transform.parent = transform;
            }
            else
            {
                GameObject combineMeshesGo = null;
                // Keying by prefab name makes all instances of one prefab share a holder, which is
                // named after the first instance placed in it.
                combineMeshesGoDic.TryGetValue(prefabName, out combineMeshesGo);
                if (null == combineMeshesGo )
                {
                    combineMeshesGo = new GameObject();
                    combineMeshesGo.name = "combineMeshes_" + goInstantiate.name;
                    combineMeshesGo.AddComponent<CombineMeshes>();
                    combineMeshesGo.transform.parent = transform;
                    // Zero local position and unit scale keep the holder aligned with this object.
                    combineMeshesGo.transform.localPosition = Vector3.zero;
                    combineMeshesGo.transform.localScale = Vector3.one;
                    combineMeshesGoDic.Add(prefabName, combineMeshesGo);
                }

                goInstantiate.transform.parent = combineMeshesGo.transform;
            }
        }

        // Combining runs only after every entry is placed, so each holder sees all its children.
        foreach (GameObject go in combineMeshesGoDic.Values)
        {
            var combineMeshesScript = go.GetComponent<CombineMeshes>();
            combineMeshesScript.GetChildMaterial();
            combineMeshesScript.Combine();
        }
        
    }

}
