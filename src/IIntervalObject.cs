using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something a new hallway can start or end at: a room node or an existing hallway. The
/// intervals lie on the axis along the dividing line.
/// </summary>
public interface IIntervalObject
{
    IIntervalSP getInterval(bool vertical);

    /// <summary>
    /// The span grown by a wall plus half a hallway at both ends.
    /// </summary>
    IIntervalSP getFullInterval(float wallWidth, float hallwayWidth, bool vertical);

    /// <summary>
    /// Where a hallway centre can meet this object on the given side without cutting a corner or
    /// another opening.
    /// </summary>
    IIntervalSP getIntervalWithoutErrorsBySide(float wallWidth, float hallwayWidth, bool vertical, bool leftSide);

    /// <summary>
    /// Collects the rooms reached through this object; visitedHallways stops loops.
    /// </summary>
    void getOthers(ISpacePartitioningNode node, ref List<IHallwayContainerSP> visitedHallways, ref List<ISpacePartitioningNode> others);

    /// <summary>
    /// Links hallway to this object, on the side facing the left or right neighbour, and returns
    /// where the hallway meets it.
    /// </summary>
    Vector2 getConnectionPointRightSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway);
    Vector2 getConnectionPointLeftSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway);

    string print();
}
