using UnityEngine;

/// <summary>
/// A hallway of the space-partitioning level: built by the hallway factory and also a place other
/// hallways can connect to.
/// </summary>
public interface IHallwayContainerSP : IHallwayDefinition, IIntervalObject
{
    Vector2 getStartPoint();
    Vector2 getEndPoint();

    /// <summary>
    /// True only for the nodes the hallway was built between, not those reached through others.
    /// </summary>
    bool isDirectlyConnectedNode(ISpacePartitioningNode node);

    /// <summary>
    /// Locks one end, chosen by rnd, with the key keyID.
    /// </summary>
    void addLock(int keyID, ILevelPRNG rnd);
}
