/// <summary>
/// Chooses which unterminal vertex of the graph is rewritten next.
/// </summary>
public interface IPickUnterminalStrategy
{
    /// <summary>
    /// Null when the graph has no unterminal vertex left.
    /// </summary>
    IActivityVertex getUnterminalActivity(IGraph graph);
}
