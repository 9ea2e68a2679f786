/*
 * Handler signature for state changes; note that the new state comes before the old one.
 */
using UnityEngine;

public delegate void StateChangedEvent(object sender, EnumObjectState newState, EnumObjectState oldState);
