/// <summary>
/// Makes the vertices of the level graph.
/// </summary>
public interface IActivityFactory
{
    /// <summary>
    /// An upper-case ID makes an unterminal vertex.
    /// </summary>
    IActivityVertex createActivityVertex(char ID, int digit, int transformationNumber);

    /// <summary>
    /// An 'h' vertex that carries a hallway through a cell; this overload also links it between
    /// node1 and node2 in the given direction.
    /// </summary>
    IActivityVertex createEmptyHallway(IDirectionGB direction, IActivityVertex node1, IActivityVertex node2);
    IActivityVertex createEmptyHallway();
}
