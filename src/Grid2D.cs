/*
 * Stores placed activity vertices in a width-by-height jagged array indexed [x][y], with x
 * selecting the outer array.
 */
using UnityEngine;

public class Grid2D : IGrid2D
{
    private IActivityVertex[][] grid;
    private int width;
    private int height;

    public Grid2D(int width, int height)
    {
        this.width = width;
        this.height = height;
        grid = new IActivityVertex[width][];
        for (int i = 0; i < grid.Length; i++)
        {
            grid[i] = new IActivityVertex[height];
        }
    }

    public IActivityVertex getPosition(int x, int y)
    {
        return grid[x][y];
    }

    public bool isEmpty(int x, int y)
    {
        return grid[x][y] == null;
    }

    public bool isEmpty(int x, int y, out IActivityVertex activity)
    {
        activity = getPosition(x, y);
        return grid[x][y] == null;
    }

    /// <summary>
    /// Writes the position and placed flag onto the vertex as well as into the cell, so vertex and
    /// grid agree; any earlier occupant of the cell is overwritten.
    /// </summary>
    public void place(int x, int y, IActivityVertex activity)
    {
        DebugInfo.normal("activity: " + activity.getFullID() + " , [" + x + "," + y + "]");
        activity.setPlaced();
        activity.setXPosition(x);
        activity.setYPosition(y);
        grid[x][y] = activity;
    }

    public void remove(int x, int y)
    {
        if (x>=width || y >= height)
        {
            DebugInfo.error("ERROR Removing out of bounds");
            return;
        }
        grid[x][y] = null;
    }

    /// <summary>
    /// Returns the live array, so edits through it change this grid.
    /// </summary>
    public IActivityVertex[][] getArray()
    {
        return grid;
    }
}
