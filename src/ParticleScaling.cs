/*
 * When enabled, mirrors the effect on x (scale −1) if the player faces 90° or more away from +z.
 * Before each render it passes the root's camera-space position and a scale to the material's
 * _Position and _Scale.
 */
using UnityEngine;


public class ParticleScaling : MonoBehaviour
{

    private void OnEnable()
    {
        if (Player.Instance)
        {
            if (Vector3.Angle(Player.Instance.curTransform.forward, Vector3.forward) < 90)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }
        }
    }

    private void OnWillRenderObject()
    {
        GetComponent<Renderer>().material.SetVector("_Position", Camera.current.worldToCameraMatrix.MultiplyPoint(transform.root.position));
        // x is always sent positive; y and z flip only when the world scale on that axis is
        // negative, so local (−1, 1, 1) under unflipped parents sends (1, 1, 1).
        GetComponent<Renderer>().material.SetVector("_Scale", new Vector3(transform.localScale.x * (transform.localScale.x < 0 ? -1 : 1), 
                                                                                    transform.localScale.y * (transform.lossyScale.y < 0 ? -1 : 1), 
                                                                                    transform.localScale.z * (transform.lossyScale.z < 0 ? -1 : 1)));
    }
}
