using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Right direction of the grid builder, where growth means increasing X: the mirror of
/// LeftDirectionGB with left and right swapped. Used as a singleton.
/// </summary>
public class RightDirectionGB : IDirectionGB
{
    static RightDirectionGB rightDirection;
    public RightDirectionGB() : base() { }

    public static IDirectionGB getInstance()
    {
        if (rightDirection == null)
        {
            rightDirection = new RightDirectionGB();
        }
        return rightDirection;
    }

    public override void placeToDirection(IActivityVertex node, IActivityVertex nextNode)
    {
        IhallwayGB hallway = new StraightHallwayGB(node, nextNode);
        node.setRightHallway(hallway);
        nextNode.setLeftHallway(hallway);

        DebugInfo.warning("actualNode: " + node.getFullID() + " , nextNode: " + nextNode.getFullID() + " , placeToDirection: " + this);
    }

    /// <summary>
    /// Left is never offered, because a node placed rightward is entered from its left side.
    /// </summary>
    public override List<IDirectionGB> getAllAvailableDirections(IActivityVertex actualNode)
    {
        List<IDirectionGB> allDirections = new List<IDirectionGB>();
        if (actualNode.getDownHallway() == null)
        {
            allDirections.Add(DownDirectionGB.getInstance());
        }
        if (actualNode.getRightHallway() == null)
        {
            allDirections.Add(getInstance());
        }
        if (actualNode.getUpHallway() == null)
        {
            allDirections.Add(UpDirectionGB.getInstance());
        }
        return allDirections;
    }

    /// <summary>
    /// Up or down predecessors reach the join point through an extra empty room, which adds one to
    /// the graph's activity count. Right predecessors connect directly. A null entry is skipped.
    /// </summary>
    public override void placeJoinPoint(IActivityVertex actualNode, List<IActivityVertex> actualDirectedIn, List<IDirectionGB.DirectionEnumGB?> directionsFromPredecessor, ref IGraph graph)
    {
        for (int i = 0; i < actualDirectedIn.Count; i++)
        {
            DebugInfo.normal("<color=blue> actualDirectedIn[i]: " + actualDirectedIn[i].getFullID() + "</color>");
            switch (directionsFromPredecessor[i])
            {
                case IDirectionGB.DirectionEnumGB.Down:
                    IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
                    graph.addNumberOfActivities(1);
                    break;
                case IDirectionGB.DirectionEnumGB.Right:
                    this.placeToDirection(actualDirectedIn[i], actualNode);
                    break;
                case IDirectionGB.DirectionEnumGB.Up:
                    IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
                    graph.addNumberOfActivities(1);
                    break;
                default:  // can be null
                    break;
            }
        }
    }

    /// <summary>
    /// Places 1–3 descendants into free directions chosen from allDirections. Each used direction
    /// is removed so that later calls cannot reuse it.
    /// </summary>
    protected override void placeNodesbyDescendant(IActivityVertex actualNode, List<IActivityVertex> byDescendant, ref List<IDirectionGB> allDirections, ILevelPRNG rnd)
    {
        switch (byDescendant.Count)
        {
            case 1:
                int index = rnd.getRandomInt(allDirections.Count - 1);
                allDirections[index].placeToDirection(actualNode, byDescendant[0]);
                allDirections.RemoveAt(index);
                break;
            case 2:
                // With right alone free, one empty room to the right branches up and right.
                if (allDirections.Count == 1 && allDirections.Contains(this))
                {
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, UpDirectionGB.getInstance(), this, byDescendant[0], byDescendant[1]);
                    allDirections.Remove(this);
                }
                // Two descendants with right and another direction free take two adjacent entries
                // of allDirections; index2 + 1 stays in range.
                else if (allDirections.Contains(this))
                {
                    int index2 = rnd.getRandomInt(allDirections.Count - 2);
                    allDirections[index2].placeToDirection(actualNode, byDescendant[0]);
                    allDirections[index2 + 1].placeToDirection(actualNode, byDescendant[1]);
                    allDirections.RemoveAt(index2);
                    allDirections.RemoveAt(index2);
                }
                else
                {
                    // Without right, one vertical direction holds an empty room that branches to
                    // both descendants. Up is preferred, and down is the fallback.
                    IDirectionGB dirToUse;
                    if (allDirections.Contains(UpDirectionGB.getInstance()))
                    {
                        dirToUse = UpDirectionGB.getInstance();
                    }
                    else
                    {
                        if (!allDirections.Contains(DownDirectionGB.getInstance()))
                        {
                            DebugInfo.error("!allDirections.Contains(DownDirectionGB.getInstance())");
                        }
                        dirToUse = DownDirectionGB.getInstance();
                    }
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, dirToUse, byDescendant[0], byDescendant[1]);
                    allDirections.Remove(dirToUse);
                }
                break;
            case 3:
                // With a left incoming node, this relies on allDirections holding at least three
                // entries, used in list order.
                if (actualNode.getLeftNodeDirIn() != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        allDirections[i].placeToDirection(actualNode, byDescendant[i]);
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        allDirections.RemoveAt(0);
                    }
                }
                else
                {
                    // Otherwise the first descendant goes right, and the other two share an empty
                    // room in a vertical direction.
                    placeToDirection(actualNode, byDescendant[0]);
                    allDirections.Remove(this);
                    IDirectionGB dirToUse;
                    if (allDirections.Contains(UpDirectionGB.getInstance()))
                    {
                        dirToUse = UpDirectionGB.getInstance();
                    }
                    else
                    {
                        if (!allDirections.Contains(DownDirectionGB.getInstance()))
                        {
                            DebugInfo.error("!allDirections.Contains(DownDirectionGB.getInstance())");
                        }
                        dirToUse = DownDirectionGB.getInstance();
                    }
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, dirToUse, byDescendant[1], byDescendant[2]);
                    allDirections.Remove(dirToUse);
                }
                break;
            default:
                break;
        }
        // Descendants record right as the direction they were reached from.
        for (int i = 0; i < byDescendant.Count; i++)
        {
            byDescendant[i].setDirection(this);
        }
    }

    public override IDirectionGB getOppositeDirection()
    {
        return LeftDirectionGB.getInstance();
    }

    public override IhallwayGB getHallwayByDirection(IActivityVertex activityNode)
    {
        return activityNode.getRightHallway();
    }

    /// <summary>
    /// Counts occupied cells from newPosition. shiftLengthDir counts rightward up to the first
    /// empty cell, and shiftLengthOppositeDir counts leftward. Both include newPosition itself.
    /// </summary>
    public override void getLengths(Vector2Int newPosition, out int shiftLengthDir, out int shiftLengthOppositeDir, ref IGrid2D gridObject)
    {
        int posX = newPosition.getX();
        int posY = newPosition.getY();
        shiftLengthDir = 0;
        shiftLengthOppositeDir = 0;
        while (!gridObject.isEmpty(posX, posY))
        {
            shiftLengthDir += 1; posX++;
        }
        posX = newPosition.getX();
        while (!gridObject.isEmpty(posX, posY))
        {
            shiftLengthOppositeDir += 1; posX--;
        }
    }

    public override Vector2Int getShiftPosition(int x, int y)
    {
        return new Vector2Int(x + 1, y);
    }

    /// <summary>
    /// Shifts the occupied run starting at newPosition one column right, column by column from
    /// rightFirst = posX + shiftLengthDir - 1 down to posX. Example: posX 5, shiftLengthDir 3 gives
    /// columns 7, 6, 5.
    /// </summary>
    public override void createSpace(Vector2Int newPosition, int shiftLengthDir, ref IGrid2D gridObject, bool addEmptyHallways, out Stack<IActivityVertex> lastOutNodes)
    {
        int posX = newPosition.getX();
        int posY = newPosition.getY();
        int rightFirst = shiftLengthDir + posX - 1;
        int newPosY = posY;
        Stack<IActivityVertex> inStack = new Stack<IActivityVertex>();
        Stack<IActivityVertex> outStack = new Stack<IActivityVertex>();
        IActivityVertex actual;
        IActivityVertex upNode;
        IActivityVertex downNode;
        List<IActivityVertex> used = new List<IActivityVertex>();
        // Each column starts from the cell on row posY. Nodes reached through left neighbours on
        // other rows go into outStack and are processed in the next column, so a whole connected
        // block moves together.
        while (rightFirst >= posX)
        {
            inStack.Push(gridObject.getPosition(rightFirst, posY));

            while (inStack.Count > 0)
            {
                actual = inStack.Pop();
                if (used.Contains(actual)){ continue; }
                placeToGrid(actual, rightFirst, (int)actual.getYPosition(), ref gridObject, false, ref inStack);
                used.Add(actual);
                upNode = actual.getUpNode();
                downNode = actual.getDownNode();
                // The left neighbour on row posY is skipped, because the next column reaches it
                // through the grid cell anyway.
                if (actual.getLeftNode() != null && actual.getLeftNode().isPlaced() && posY != (actual.getYPosition()))
                {
                    outStack.Push(actual.getLeftNode());
                }
                while (upNode != null)
                {
                    // A vertical neighbour that already sits at rightFirst + 1 has been moved and
                    // is not moved again.
                    if (upNode.isPlaced() && (int)upNode.getXPosition() != rightFirst + 1 && !used.Contains(upNode))
                    {
                        placeToGrid(upNode, rightFirst, (int)upNode.getYPosition(), ref gridObject, false, ref inStack);
                        if (upNode.getLeftNode() != null && upNode.getLeftNode().isPlaced())
                        {
                            outStack.Push(upNode.getLeftNode());
                        }
                    }
                    used.Add(upNode);
                    upNode = upNode.getUpNode();
                }
                while (downNode != null)
                {
                    if (downNode.isPlaced() && (int)downNode.getXPosition() != rightFirst + 1 && !used.Contains(downNode))
                    {
                        placeToGrid(downNode, rightFirst, (int)downNode.getYPosition(), ref gridObject, false, ref inStack);
                        if (downNode.getLeftNode() != null && downNode.getLeftNode().isPlaced())
                        {
                            outStack.Push(downNode.getLeftNode());
                        }
                    }
                    used.Add(downNode);
                    downNode = downNode.getDownNode();
                }
            }
            rightFirst--;
            inStack = outStack;
            outStack = new Stack<IActivityVertex>();
        }
        // Whatever is left after the last column goes back to the caller.
        lastOutNodes = inStack;
    }

    /// <summary>
    /// Links node1 → hallwayNode → node2 rightward, so hallwayNode sits between the two.
    /// </summary>
    public override void setNodeHallways(IActivityVertex hallwayNode, IActivityVertex node1, IActivityVertex node2)
    {
        IhallwayGB hallway1 = new StraightHallwayGB(node1, hallwayNode);
        IhallwayGB hallway2 = new StraightHallwayGB(hallwayNode, node2);
        node1.setRightHallway(hallway1);
        hallwayNode.setLeftHallway(hallway1);
        hallwayNode.setRightHallway(hallway2);
        node2.setLeftHallway(hallway2);
    }

    /// <summary>
    /// The join point goes one column right of the rightmost incoming predecessor, on the left
    /// predecessor's row, or beside an up or down one when it has none.
    /// </summary>
    public override void placeFinalJoinPoint(IActivityVertex joinPoint, ref IGrid2D gridObject)
    {
        IActivityVertex leftNode = joinPoint.getLeftNodeDirIn();
        IActivityVertex upNode = joinPoint.getUpNodeDirIn();
        IActivityVertex downNode = joinPoint.getDownNodeDirIn();
        int maxNodeX = int.MinValue;
        if (leftNode != null && maxNodeX < leftNode.getXPosition())
        {
            maxNodeX = (int)leftNode.getXPosition();
            DebugInfo.normal("leftNode.getXPosition(): " + leftNode.getXPosition());
        }
        if (upNode != null && maxNodeX < upNode.getXPosition())
        {
            maxNodeX = (int)upNode.getXPosition();
            DebugInfo.normal("upNode.getXPosition(): " + upNode.getXPosition());
        }
        if (downNode != null && maxNodeX < downNode.getXPosition())
        {
            maxNodeX = (int)downNode.getXPosition();
            DebugInfo.normal("downNode.getXPosition(): " + downNode.getXPosition());
        }

        maxNodeX += 1;
        int joinY = leftNode != null ? (int)leftNode.getYPosition() : upNode != null ? (int)upNode.getYPosition() - 1 : (int)downNode.getYPosition() + 1;
        joinPoint.setXPosition(maxNodeX);
        joinPoint.setYPosition(joinY);

        // Corridor rooms are inserted before the join point is put on the grid, so the gap between
        // the left predecessor and the join column is already linked.
        if (leftNode != null)
        {
            placeEmptyNodesBetweenNodes(leftNode, joinPoint, ref gridObject);
        }
        if (!gridObject.isEmpty(maxNodeX, joinY))
        {
            IDirectionGB.createSpace(joinPoint, this, new Vector2Int(maxNodeX, joinY), ref gridObject, true);
        }
        gridObject.place(maxNodeX, joinY, joinPoint);

        // An up or down predecessor that is not already in the join column is taken off its old
        // cell and moved there. Its gap to its own left node is then filled with corridor rooms.
        if (upNode != null && gridObject.getPosition(maxNodeX, (int)upNode.getYPosition()) != upNode)
        {
            gridObject.remove((int)upNode.getXPosition(), (int)upNode.getYPosition());
            upNode.setXPosition(maxNodeX);
            placeEmptyNodesBetweenNodes(upNode.getLeftNode(), upNode, ref gridObject);
            if (!gridObject.isEmpty(maxNodeX, (int)upNode.getYPosition()))
            {
                IDirectionGB.createSpace(upNode, this, new Vector2Int(maxNodeX, (int)upNode.getYPosition()), ref gridObject, true);
            }
            gridObject.place(maxNodeX, (int)upNode.getYPosition(), upNode);
        }
        if (downNode != null && gridObject.getPosition(maxNodeX, (int)downNode.getYPosition()) != downNode)
        {
            gridObject.remove((int)downNode.getXPosition(), (int)downNode.getYPosition());
            downNode.setXPosition(maxNodeX);
            placeEmptyNodesBetweenNodes(downNode.getLeftNode(), downNode, ref gridObject);
            if (!gridObject.isEmpty(maxNodeX, (int)downNode.getYPosition()))
            {
                IDirectionGB.createSpace(downNode, this, new Vector2Int(maxNodeX, (int)downNode.getYPosition()), ref gridObject, true);
            }
            gridObject.place(maxNodeX, (int)downNode.getYPosition(), downNode);
        }
    }

    /// <summary>
    /// Fills every column strictly between startNode and endNode on startNode's row with new empty
    /// hallway rooms and chains them with straight hallways. startNode must lie to the left of
    /// endNode. Adjacent nodes get a single direct hallway.
    /// </summary>
    public override void placeEmptyNodesBetweenNodes(IActivityVertex startNode, IActivityVertex endNode, ref IGrid2D grid)
    {
        int startX = (int)startNode.getXPosition();
        int startY = (int)startNode.getYPosition();
        int endX = (int)endNode.getXPosition();

        int shiftLeft = endX - startX;
        int first = startX + 1;
        IActivityVertex node = startNode;

        IActivityFactory factory = ActivityFactory.getInstance();
        while (first < endX)
        {
            IActivityVertex secondNode = factory.createEmptyHallway();
            IhallwayGB hallwaySecond = new StraightHallwayGB(node, secondNode);
            node.setRightHallway(hallwaySecond);
            secondNode.setLeftHallway(hallwaySecond);
            Vector2Int posi = new Vector2Int(first, startY);
            // Occupied cells are shifted right before each corridor room is placed, so nothing is
            // overwritten.
            if (!grid.isEmpty(first, startY))
            {
                IDirectionGB.createSpace(secondNode, this, posi, ref grid, false);
            }
            grid.place(first, startY, secondNode);
            first++;
            node = secondNode;
        }
        IhallwayGB hallwayEnd = new StraightHallwayGB(node, endNode);
        node.setRightHallway(hallwayEnd);
        endNode.setLeftHallway(hallwayEnd);
    }

    public override void moveAllToDirection(IActivityVertex actualNode, ref IGrid2D gridObject)
    {
        return;
    }

    /// <summary>
    /// Tries to move leftNode and its whole vertical column one cell right. All nodes are checked
    /// before any is moved, so a move never happens partway.
    /// </summary>
    public override bool moveAllToDirectionOrCreateHallway(int newPosX, int newPosY, ref IGrid2D gridObject, IActivityVertex leftNode, bool addHallway, IActivityFactory fc, IActivityVertex startNode)
    {
        IActivityVertex upNode = leftNode.getUpNode();
        IActivityVertex downNode = leftNode.getDownNode();
        bool allPlaceable = true;

        if (leftNode.isPlaced())
        {
            // The move is refused if the target cell is occupied or equals (newPosX, newPosY), the
            // cell the caller is about to use.
            if (!gridObject.isEmpty((int)leftNode.getXPosition() + 1, (int)leftNode.getYPosition()) || (int)leftNode.getXPosition() + 1 == newPosX && (int)leftNode.getYPosition() == newPosY)
            {
                allPlaceable = false;
            }
        }
        while (upNode != null && allPlaceable)
        {
            if (upNode.isPlaced())
            {
                if (!gridObject.isEmpty((int)upNode.getXPosition() + 1, (int)upNode.getYPosition()) || (int)upNode.getXPosition() + 1 == newPosX && (int)upNode.getYPosition() == newPosY)
                {
                    allPlaceable = false;
                    break;
                }
            }
            upNode = upNode.getUpNode();
        }
        while (downNode != null && allPlaceable)
        {
            if (downNode.isPlaced())
            {
                if (!gridObject.isEmpty((int)downNode.getXPosition() + 1, (int)downNode.getYPosition()) || (int)downNode.getXPosition() + 1 == newPosX && (int)downNode.getYPosition() == newPosY)
                {
                    allPlaceable = false;
                    break;
                }
            }
            downNode = downNode.getDownNode();
        }
        upNode = leftNode.getUpNode();
        downNode = leftNode.getDownNode();

        // After a successful move, the placed left neighbours of the column are moved the same
        // way, recursively, so the chain stays connected. If the move is blocked, a corridor room
        // is added instead when addHallway is set.
        if (allPlaceable)
        {
            List<IActivityVertex> moreVertical = new List<IActivityVertex>();
            gridObject.remove((int)leftNode.getXPosition(), (int)leftNode.getYPosition());
            gridObject.place((int)leftNode.getXPosition() + 1, (int)leftNode.getYPosition(), leftNode);
            if (leftNode.getLeftNode() != null && leftNode.getLeftNode().isPlaced())
            {
                moreVertical.Add(leftNode.getLeftNode());
            }
            while (upNode != null)
            {
                if (upNode.isPlaced())
                {
                    gridObject.remove((int)upNode.getXPosition(), (int)upNode.getYPosition());
                    gridObject.place((int)upNode.getXPosition() + 1, (int)upNode.getYPosition(), upNode);
                    if (upNode.getLeftNode() != null && upNode.getLeftNode().isPlaced())
                    {
                        moreVertical.Add(upNode.getLeftNode());
                    }
                }
                upNode = upNode.getUpNode();
            }
            while (downNode != null)
            {
                if (downNode.isPlaced())
                {
                    gridObject.remove((int)downNode.getXPosition(), (int)downNode.getYPosition());
                    gridObject.place((int)downNode.getXPosition() + 1, (int)downNode.getYPosition(), downNode);
                    if (downNode.getLeftNode() != null && downNode.getLeftNode().isPlaced())
                    {
                        moreVertical.Add(downNode.getLeftNode());
                    }
                }
                downNode = downNode.getDownNode();
            }
            for (int i = 0; i < moreVertical.Count; i++)
            {
                moveAllToDirectionOrCreateHallway(newPosX, newPosY, ref gridObject, moreVertical[i], true, fc, moreVertical[i]);
            }
        }
        else if (addHallway)
        {
            if (gridObject.isEmpty((int)leftNode.getXPosition() + 1, (int)leftNode.getYPosition()))
            {
                IActivityVertex hallwayNode;
                // The order of the hallway endpoints follows whether leftNode's outgoing link
                // points right.
                if (leftNode.getRightNodeDirOut() != null)
                {
                    hallwayNode = fc.createEmptyHallway(getInstance(), leftNode, leftNode.getRightNode());
                }
                else
                {
                    hallwayNode = fc.createEmptyHallway(LeftDirectionGB.getInstance(), leftNode.getRightNode(), leftNode);
                }
                gridObject.place((int)leftNode.getXPosition() + 1, (int)leftNode.getYPosition(), hallwayNode);
            }
        }
        // Always returns false, whichever branch runs.
        return false;
    }

    /// <summary>
    /// Moves actualNode from (x, y) to (x + 1, y). If that cell is taken, the run there is first
    /// shifted right through a nested createSpace. The new cell is filled before the old one is
    /// removed.
    /// </summary>
    public override void placeToGrid(IActivityVertex actualNode, int x, int y, ref IGrid2D gridObject, bool addEmptyHallways, ref Stack<IActivityVertex> actualStack)
    {
        Stack<IActivityVertex> lastOutNodes = null;
        if (!gridObject.isEmpty(x + 1, y))
        {
            getLengths(new Vector2Int(x + 1, y), out int shiftLengthDir, out int shiftLengthOppositeDir, ref gridObject);
            createSpace(new Vector2Int(x + 1, y), shiftLengthDir, ref gridObject, false, out lastOutNodes);
        }
        gridObject.place((x + 1), y, actualNode);
        gridObject.remove(x, y);
        if (lastOutNodes != null)
        {
            while (lastOutNodes.Count > 0)
            {
                actualStack.Push(lastOutNodes.Pop());
            }
        }
    }


}
