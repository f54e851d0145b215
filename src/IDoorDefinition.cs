using UnityEngine;

/// <summary>
/// A door of a room or hallway, built under the given parent.
/// </summary>
public interface IDoorDefinition
{
    GameObject createDoor(GameObject parent);
}
