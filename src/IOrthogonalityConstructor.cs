/// <summary>
/// Reshapes a graph so that no vertex has more than four edges.
/// </summary>
public interface IOrthogonalityConstructor
{
    void transformGraphToOrthogonal(ref IGraph graph);
}
