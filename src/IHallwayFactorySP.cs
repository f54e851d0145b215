using UnityEngine;

/// <summary>
/// Makes the hallway containers of the space-partitioning level and links them to what they join.
/// </summary>
public interface IHallwayFactorySP
{
    StraightHallwayContainerSP createStraightHallway(Vector2 startPosition, Vector2 endPosition, bool vertical);

    /// <summary>
    /// True when the facing sides of the two nodes overlap by a hallway plus a wall on each side.
    /// </summary>
    bool isPossibleToCreateStraightHallway(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical);
    IHallwayContainerSP createStraightHallway(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical);
    IHallwayContainerSP createZHallway(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical);

    /// <summary>
    /// A straight hallway at connectionPoint between two interval objects, either of which may be
    /// a hallway.
    /// </summary>
    IHallwayContainerSP createStraightHallway(float connectionPoint, IIntervalObject leftIntervalObject, IIntervalObject rightIntervalObject, bool verticallyDivided);
}
