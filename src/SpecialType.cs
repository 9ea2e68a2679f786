/*
 * Special states with no explicit values, so members count from zero in declaration order: None is
 * 0 and BindStart is 6.
 */
using UnityEngine;


public enum SpecialType
{
	None,
    BeBitten,
    Stun,
    Ice,
    Attract,
    Bind,
    BindStart,
}
