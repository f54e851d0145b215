/// <summary>
/// Grid of activity vertices used while laying the graph out; a null cell is empty.
/// </summary>
public interface IGrid2D
{
    IActivityVertex getPosition(int x, int y);
    bool isEmpty(int x, int y);

    /// <summary>
    /// Puts the vertex into the cell and writes the cell into the vertex.
    /// </summary>
    void place(int x, int y, IActivityVertex activity);
    void remove(int x, int y);

    /// <summary>
    /// The cells as grid[x][y].
    /// </summary>
    IActivityVertex[][] getArray();
}
