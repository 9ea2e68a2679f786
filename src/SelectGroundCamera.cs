using UnityEngine;

/// <summary>
/// Camera of the showroom ground; the pet screen puts it back to its rest pose on entry.
/// </summary>
public class SelectGroundCamera : MonoBehaviour
{
    public static SelectGroundCamera Instance;

    [System.NonSerialized]
    public Transform myTF;

    void Awake()
    {
        Instance = this;
        myTF = transform;
        DontDestroyOnLoad(gameObject);
    }
}
