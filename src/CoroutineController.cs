/*
 * Empty subclass of DDOLSingleton; all of its behaviour comes from that generic base type.
 */
using UnityEngine;

public class CoroutineController : DDOLSingleton<CoroutineController>
{
}
