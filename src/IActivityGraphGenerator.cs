/// <summary>
/// Grows the level graph from its start vertex by the grammar's rules.
/// </summary>
public interface IActivityGraphGenerator
{
    IGraph generateGraph(IActivityVertex startActivity);
}
