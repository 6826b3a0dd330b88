/*
 * Base asset for holdable items, with a display name, a quality shown in the inventory panel, and
 * the three button actions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Leap.Unity.Interaction;

public abstract class VRRealItem : ScriptableObject
{
    public string  name ="New VR Item";
    public float quality;

    public abstract void Special(GameObject Go);

    public abstract void Store(GameObject Go);

    public abstract void Demolish(GameObject Go);
}
