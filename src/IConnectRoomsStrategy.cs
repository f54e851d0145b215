using System.Collections.Generic;

/// <summary>
/// Joins the nodes of a space-partitioning tree with hallways.
/// </summary>
public interface IConnectRoomsStrategy
{
    /// <summary>
    /// Takes the tree's layers with the deepest on top and returns every hallway it made.
    /// </summary>
    List<IHallwayContainerSP> connectRooms(Stack<List<ISpacePartitioningNode>> layers);
}
