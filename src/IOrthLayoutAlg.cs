/// <summary>
/// Lays a level graph out on a grid so that every edge runs left, right, up or down.
/// </summary>
public interface IOrthLayoutAlg
{
    /// <summary>
    /// Returns the grid as grid[x][y], or null when the graph has more than one start.
    /// </summary>
    IActivityVertex[][] transformToGrid(ref IGraph graph, ILevelPRNG rnd, int testNumber);
}
