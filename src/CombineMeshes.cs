using UnityEngine;

/// <summary>
/// Holder of recorded scene pieces made from one prefab. GetChildMaterial takes their material and
/// Combine makes every child draw with that one shared material, so they are drawn as one batch.
/// </summary>
public class CombineMeshes : MonoBehaviour
{
    private Material material;

    public void GetChildMaterial()
    {
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        material = renderers.Length > 0 ? renderers[0].sharedMaterial : null;
    }

    public void Combine()
    {
        if (material == null)
        {
            return;
        }
        MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sharedMaterial = material;
        }
    }
}
