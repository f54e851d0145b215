using UnityEngine;

public interface IhallwayGB : IHallwayDefinition
{
    /// <summary>
    /// Vráti či je smer prechodu z chodby smerom z fromVertex
    /// </summary>
    bool isDirectedOut(IActivityVertex fromVertex);

    /// <summary>
    /// Start and end give the hallway's direction between two activities.
    /// </summary>
    IActivityVertex getStartNode();

    IActivityVertex getEndNode();

    /// <summary>
    /// Sets the world position of the start end of the hallway.
    /// </summary>
    void setStartPosition(Vector2 startPosition);

    void setEndPosition(Vector2 endPosition);
}
