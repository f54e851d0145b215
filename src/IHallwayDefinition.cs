using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hallway as the hallway factories build it: its walls, its doors and its two ends.
/// </summary>
public interface IHallwayDefinition
{
    List<IWallDefinition> getWalls();

    /// <summary>
    /// Locked doors; getUnlockDoors gives the plain ones and may answer null when there are none.
    /// </summary>
    List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth);
    List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth);

    Vector2 getStartPosition();
    Vector2 getEndPosition();
}
