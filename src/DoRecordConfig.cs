using System.Collections.Generic;

/// <summary>
/// Maps a record's prefab id to the Resources path of its prefab.
/// </summary>
public class DoRecordConfig
{
    private static DoRecordConfig instance;

    private Dictionary<int, string> prefabNames = new Dictionary<int, string>();

    public static DoRecordConfig getInstance()
    {
        if (instance == null)
        {
            instance = new DoRecordConfig();
        }
        return instance;
    }

    /// <summary>
    /// An unknown id gives string.Empty, which DoRecord logs and skips.
    /// </summary>
    public string GetPrefabName(int prefabId)
    {
        string name;
        if (prefabNames.TryGetValue(prefabId, out name))
        {
            return name;
        }
        return string.Empty;
    }
}
