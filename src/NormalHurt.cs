/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class NormalHurt : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
