using UnityEngine;

/// <summary>
/// A thing that can be placed into a room and built as a scene object.
/// </summary>
public interface IRoomObject
{
    /// <summary>
    /// Vytvorí objekt danej miestnosti, ktorý pôjde nastavit na miestnosť
    /// </summary>
    GameObject createRoomObject(GameObject parent, out Vector3 size, out float increasePositionY);

}
