/*
 * Lists spawn placements, with explicit values 0 to 3 that keep each member's integer fixed even
 * if the members are reordered.
 */
using UnityEngine;

public enum SpawnPointType
{
    SpawnPoint = 0,
    WithPoint = 1,
    WithPlayer = 2,
    FlyShoot = 3

}
