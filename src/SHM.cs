/*
 * Bobs the object on local Y around its starting height, with amplitude 20 and sin(2t). The phase
 * restarts at zero each time it is enabled.
 */
using UnityEngine;
using System.Collections;

public class SHM : MonoBehaviour {

    private float originY;
    private float tm = 0;
    void Awake()
    {
        originY = transform.localPosition.y;
    }
    void OnEnable()
    {
        tm = 0;
    }
    // Update is called once per frame
    void Update()
    {
        Tool.SetLocalPositionY(transform, originY + 20 * Mathf.Sin(tm * 2));
        tm += Time.deltaTime;
    }

    private IEnumerator _SHM()
    {
        float tm = 0;
        while (true)
        {
            Tool.SetLocalPositionY(transform, originY + 20 * Mathf.Sin(tm * 2));
            tm += Time.deltaTime;
            yield return null;
        }
    }
}
