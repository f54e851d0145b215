using UnityEngine;

/// <summary>
/// Free floor rectangle of a room, inside its walls, where room objects can be placed.
/// </summary>
public interface IEmptySpaceDefinition
{
    /// <summary>
    /// Corner of the rectangle; width runs along x and height along the plane's second axis.
    /// </summary>
    Vector2 getPosition();
    float getWidth();
    float getHeight();
}
