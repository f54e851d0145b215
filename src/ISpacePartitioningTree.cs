using System.Collections.Generic;
public interface ISpacePartitioningTree
{
    /// <summary>
    /// Vytvorí miestnosti, z aplikácie Space partitioning algorithm
    /// </summary>
    void createRooms(ILevelPRNG rnd, float wallWidth, float hallwayWidth);

    /// <summary>
    /// Vráti listy stromu
    /// </summary>
    List<ISpacePartitioningNode> getLeaves();

    /// <summary>
    /// Nodes grouped by tree depth, stacked so the deepest layer comes off first.
    /// </summary>
    Stack<List<ISpacePartitioningNode>> getLayers();
    /// <summary>
    /// Vypíše vrstvy do konzole
    /// </summary>
    void printLayers();
}
