using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A vertex of the grammar's level graph: its graph links (in/out lists), its four hallway slots
/// on the grid and, as a room definition, the room the factories build.
/// </summary>
public interface IActivityVertex : IRoomDefinition
{
    /// <summary>
    /// ID char, digit and transformation number joined, e.g. "e00" for an empty node.
    /// </summary>
    string getFullID();
    char getID();
    void setID(char ID);

    void addActivityDirectedIn(IActivityVertex activityVertex);
    void addActivityDirectedOut(IActivityVertex activityVertex);
    List<IActivityVertex> getActivityDirectedIn();
    List<IActivityVertex> getActivityDirectedOut();
    void setOverActivityDirectedIn(IActivityVertex newActivityVertex, IActivityVertex forRemove);
    void setOverActivityDirectedOut(IActivityVertex newActivityVertex, IActivityVertex forRemove);
    void removeActivityDirectedIn(IActivityVertex activityVertex);
    void removeActivityDirectedOut(IActivityVertex activityVertex);

    /// <summary>
    /// Unlinks the vertex from its neighbours when a rule replaces it.
    /// </summary>
    void destroy();

    void setRoomSize(float randomWidth, float randomHeight);

    void setLeftHallway(IhallwayGB hallway);
    void setRightHallway(IhallwayGB hallway);
    void setUpHallway(IhallwayGB hallway);
    void setDownHallway(IhallwayGB hallway);
    IhallwayGB getLeftHallway();
    IhallwayGB getRightHallway();
    IhallwayGB getUpHallway();
    IhallwayGB getDownHallway();

    /// <summary>
    /// Far end of the hallway on that side, whichever way it points; null without a hallway.
    /// </summary>
    IActivityVertex getLeftNode();
    IActivityVertex getRightNode();
    IActivityVertex getUpNode();
    IActivityVertex getDownNode();

    /// <summary>
    /// Far end only for a hallway that leaves this vertex on that side.
    /// </summary>
    IActivityVertex getLeftNodeDirOut();
    IActivityVertex getRightNodeDirOut();
    IActivityVertex getUpNodeDirOut();
    IActivityVertex getDownNodeDirOut();

    /// <summary>
    /// Start node only for a hallway that ends at this vertex on that side.
    /// </summary>
    IActivityVertex getLeftNodeDirIn();
    IActivityVertex getRightNodeDirIn();
    IActivityVertex getUpNodeDirIn();
    IActivityVertex getDownNodeDirIn();

    /// <summary>
    /// Grid cell while laying out, then the room's corner once the geometry is made.
    /// </summary>
    void setXPosition(float x);
    void setYPosition(float y);
    float getXPosition();
    float getYPosition();

    bool isPlaced();
    void setPlaced();

    bool isLocked();
    void setLocked();
    void clearLocked();

    Stack<IActivityVertex> getStack();
    void setStack(Stack<IActivityVertex> stackData);
    void clearStack();

    void setDescendant(IActivityVertex descendant);
    IActivityVertex getDescendant();
    void setPredecessor(IActivityVertex predecessor);
    IActivityVertex getPredecessor();

    IDirectionGB getDirection();
    void setDirection(IDirectionGB direction);

    bool isDirectedInPredecessorOrthogonal(IActivityVertex predecessor);
    IDirectionGB.DirectionEnumGB? isDirectedOutEmptyNode();
    IDirectionGB getDirectionOrthogonalOut(IActivityVertex nextNode);

    /// <summary>
    /// True for the 'h' nodes that only carry a hallway through a grid cell.
    /// </summary>
    bool isEmptyHallway();
}
