/// <summary>
/// A graph grammar read from a file under Resources/files.
/// </summary>
public interface IGrammar
{
    void loadGrammar(string file);

    /// <summary>
    /// The rules for the vertex's ID, or null when the grammar has none.
    /// </summary>
    IRules getTransformation(IActivityVertex activityVertex);
}
