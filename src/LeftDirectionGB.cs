/*
 * Lays out a graph of activity rooms toward the left on a 2D grid. It links nodes with straight
 * hallways, picks which free directions descendants and join points take, and shifts occupied grid
 * cells one column left to make room. placeNodesbyDescendant and placeJoinPoint only change graph
 * links, while placeFinalJoinPoint, placeToGrid, createSpace and moveAllToDirectionOrCreateHallway
 * move nodes on the IGrid2D. placeToGrid and createSpace call each other: a blocked target cell
 * makes placeToGrid call createSpace over the occupied run, and createSpace moves each node of
 * that run through placeToGrid. getInstance hands out one shared instance, which keeps no state
 * between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeftDirectionGB : IDirectionGB
{
    /// <summary>
    /// Created on the first getInstance call and returned by every later one.
    /// </summary>
    static LeftDirectionGB leftDirection;
    public LeftDirectionGB() : base() { }
    
    public static IDirectionGB getInstance()
    {
        if (leftDirection == null)
        {
            leftDirection = new LeftDirectionGB();
        }
        return leftDirection;
    }

    /// <summary>
    /// The same StraightHallwayGB object is stored as node's left hallway and as nextNode's right
    /// hallway, so nextNode sits to the left of node and the link is visible from either end.
    /// </summary>
    public override void placeToDirection(IActivityVertex node, IActivityVertex nextNode)
    {
        IhallwayGB hallway = new StraightHallwayGB(node, nextNode);
        node.setLeftHallway(hallway);
        nextNode.setRightHallway(hallway);

        DebugInfo.warning("actualNode: " + node.getFullID() + " , nextNode: " + nextNode.getFullID() + " , placeToDirection: " + this);
    }

    /// <summary>
    /// Right is never offered, since it is the opposite of this direction. Each other direction is
    /// added only while actualNode's hallway on that side is still null. The order Down, Left, Up
    /// matters to placeNodesbyDescendant, which pairs adjacent entries, so with all three free the
    /// possible pairs are Down+Left and Left+Up.
    /// </summary>
    public override List<IDirectionGB> getAllAvailableDirections(IActivityVertex actualNode)
    {
        List<IDirectionGB> allDirections = new List<IDirectionGB>();
        if (actualNode.getDownHallway() == null)
        {
            allDirections.Add(DownDirectionGB.getInstance());
        }
        if (actualNode.getLeftHallway() == null)
        {
            allDirections.Add(getInstance());
        }
        if (actualNode.getUpHallway() == null)
        {
            allDirections.Add(UpDirectionGB.getInstance());
        }
        return allDirections;
    }     
        
    public override void placeJoinPoint(IActivityVertex actualNode, List<IActivityVertex> actualDirectedIn, List<IDirectionGB.DirectionEnumGB?> directionsFromPredecessor, ref IGraph graph)
    {
        // actualDirectedIn and directionsFromPredecessor are parallel lists: entry i gives a
        // predecessor and the direction it arrived in.
        for (int i = 0; i < actualDirectedIn.Count; i++)
        {
            DebugInfo.normal("<color=blue> actualDirectedIn[i]: " + actualDirectedIn[i].getFullID() + "</color>");
            // A predecessor that arrived moving left is linked straight into the join point. One
            // that arrived from Up or Down is linked through an extra empty room, so the graph's
            // activity count grows by one for it. Right and null entries add no link.
            switch (directionsFromPredecessor[i])
            {
                case IDirectionGB.DirectionEnumGB.Down:
                    IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
                    graph.addNumberOfActivities(1);
                    break;
                case IDirectionGB.DirectionEnumGB.Left:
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
    /// Each link made uses one free direction from allDirections, which is removed, so the caller
    /// sees only what is still free afterwards. Counts other than one to three place nothing, but
    /// every descendant still gets this as its direction at the end.
    /// </summary>
    protected override void placeNodesbyDescendant(IActivityVertex actualNode, List<IActivityVertex> byDescendant, ref List<IDirectionGB> allDirections, ILevelPRNG rnd)
    {       
        switch (byDescendant.Count)
        {            
            case 1:
                // The random result is used directly as an index into allDirections.
                int index = rnd.getRandomInt(allDirections.Count - 1);
                allDirections[index].placeToDirection(actualNode, byDescendant[0]);
                allDirections.RemoveAt(index);
                break;
            case 2:
                // With left alone free, one empty room to the left branches up and left.
                if (allDirections.Count == 1 && allDirections.Contains(this))
                {
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, UpDirectionGB.getInstance(), this, byDescendant[0], byDescendant[1]);
                    allDirections.Remove(this);
                }
                // Two descendants with left and another direction free take two adjacent entries
                // of allDirections. index2 is limited to Count - 2 so that index2 + 1 stays in range.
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
                    // Left is not free here, so the pair is routed through an empty room. Up is
                    // preferred over Down, and Down is still used after the error is logged.
                    IDirectionGB dirToUse;
                    if (allDirections.Contains(UpDirectionGB.getInstance()))
                    {
                        dirToUse = UpDirectionGB.getInstance();
                    }
                    else
                    {
                        if (!allDirections.Contains(DownDirectionGB.getInstance()))
                        {
                            DebugInfo.error("!allDirections.Contains(RightDirectionGB.getInstance())");
                        }
                        dirToUse = DownDirectionGB.getInstance();
                    }
                    //place empty and then place two nodes to directions which n
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, dirToUse, byDescendant[0], byDescendant[1]);
                    allDirections.Remove(dirToUse);
                }                                
                break;
            case 3:                
                // With a node coming in from the right, the first three entries of allDirections
                // each take one descendant in order and are then dropped from the front. This
                // assumes at least three entries are present.
                if (actualNode.getRightNodeDirIn() != null)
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
                    // Otherwise descendant 0 goes straight left, and descendants 1 and 2 share an
                    // empty room placed toward Up or, failing that, Down.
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
                    //place empty and then place two nodes to directions which n
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, dirToUse, byDescendant[1], byDescendant[2]);
                    allDirections.Remove(dirToUse);
                }
                break;
            default:
                break;
        }
        for (int i = 0; i < byDescendant.Count; i++)
        {
            byDescendant[i].setDirection(this);
        }
    }

    public override IDirectionGB getOppositeDirection()
    {
        return RightDirectionGB.getInstance();
    }

    public override IhallwayGB getHallwayByDirection(IActivityVertex activityNode)
    {
        return activityNode.getLeftHallway();
    }

    /// <summary>
    /// Both counts start at newPosition itself and run over occupied cells along its row, first
    /// leftward and then rightward, so an occupied start cell is counted in both. Example: cells
    /// x=3, 4 and 5 are occupied and newPosition has x=4. Leftward counts 4 and 3 for 2, and
    /// rightward counts 4 and 5 for 2. An empty start cell gives 0 and 0.
    /// </summary>
    public override void getLengths(Vector2Int newPosition, out int shiftLengthDir, out int shiftLengthOppositeDir, ref IGrid2D gridObject)
    {
        int posX = newPosition.getX();
        int posY = newPosition.getY();
        shiftLengthDir = 0;
        shiftLengthOppositeDir = 0;
        while (!gridObject.isEmpty(posX, posY))
        {
            shiftLengthDir += 1; posX--;
        }
        posX = newPosition.getX();
        while (!gridObject.isEmpty(posX, posY))
        {
            shiftLengthOppositeDir += 1; posX++;
        }
    }

    /// <summary>
    /// The assignment to x only changes the parameter's local copy; the result is the cell one
    /// column to the left.
    /// </summary>
    public override Vector2Int getShiftPosition(int x, int y)
    {
        return new Vector2Int(x = x - 1, y);
    }

    /// <summary>
    /// Shifts the occupied run ending at newPosition one column left, column by column from its
    /// leftmost cell. Vertical chains and right-hand neighbours are carried along so hallways stay
    /// straight.
    /// </summary>
    public override void createSpace(Vector2Int newPosition, int shiftLengthDir, ref IGrid2D gridObject, bool addEmptyHallways, out Stack<IActivityVertex> lastOutNodes)
    {
        int posX = newPosition.getX();
        int posY = newPosition.getY();
        // With shiftLengthDir from getLengths this is the run's leftmost occupied cell: posX=4 and
        // shiftLengthDir=2 give columns 3 and 4.
        int leftFirst = -shiftLengthDir + posX + 1;
        int newPosY = posY;
        Stack<IActivityVertex> inStack = new Stack<IActivityVertex>();
        Stack<IActivityVertex> outStack = new Stack<IActivityVertex>();      
        IActivityVertex actual;
        IActivityVertex upNode;
        IActivityVertex downNode;
        List<IActivityVertex> used = new List<IActivityVertex>();
        while (leftFirst <= posX)
        {
            inStack.Push(gridObject.getPosition(leftFirst, posY));

            // Each popped node moves from column leftFirst to leftFirst - 1 through placeToGrid.
            // That call may recurse into createSpace and push more nodes onto inStack for this
            // same column.
            while (inStack.Count > 0)
            {
                actual = inStack.Pop();
                // used stops a node that is reached both along the row and through a vertical
                // chain from moving twice.
                if (used.Contains(actual)){ continue; }
                placeToGrid(actual, leftFirst, (int)actual.getYPosition(), ref gridObject, false, ref inStack);
                used.Add(actual);
                upNode = actual.getUpNode();
                downNode = actual.getDownNode();
                // A placed right neighbour is queued for the next column. On row posY this is
                // skipped, because the next pass starts from that row's cell anyway.
                if (actual.getRightNode() != null && actual.getRightNode().isPlaced() && posY != (actual.getYPosition()))
                {
                    outStack.Push(actual.getRightNode());                
                }
                while (upNode != null)
                {
                    // Chain nodes already in column leftFirst - 1 are left in place. Every walked
                    // node is marked used, even one that is unplaced or was not moved.
                    if (upNode.isPlaced() && (int)upNode.getXPosition() != leftFirst - 1 && !used.Contains(upNode))
                    {
                        placeToGrid(upNode, leftFirst, (int)upNode.getYPosition(), ref gridObject, false, ref inStack);
                        if (upNode.getRightNode() != null && upNode.getRightNode().isPlaced())
                        {
                            outStack.Push(upNode.getRightNode());
                        }
                    }
                    used.Add(upNode);
                    upNode = upNode.getUpNode();
                }
                while (downNode != null)
                {
                    if (downNode.isPlaced() && (int)downNode.getXPosition() != leftFirst - 1 && !used.Contains(downNode))
                    {
                        placeToGrid(downNode, leftFirst, (int)downNode.getYPosition(), ref gridObject, false, ref inStack);
                        if (downNode.getRightNode() != null && downNode.getRightNode().isPlaced())
                        {
                            outStack.Push(downNode.getRightNode());
                        }
                    }
                    used.Add(downNode);
                    downNode = downNode.getDownNode();
                }
            }
            leftFirst++;
            // Nodes queued during this column become the work for the next one.
            inStack = outStack;
            outStack = new Stack<IActivityVertex>();
        }
        // After the last column this holds the right neighbours queued there, which were not
        // moved; placeToGrid passes them on to its caller.
        lastOutNodes = inStack;
    }

    /// <summary>
    /// Chains node1, hallwayNode and node2 leftward, with each pair sharing one hallway object, so
    /// node2 ends up leftmost.
    /// </summary>
    public override void setNodeHallways(IActivityVertex hallwayNode, IActivityVertex node1, IActivityVertex node2)
    {
        IhallwayGB hallway1 = new StraightHallwayGB(node1, hallwayNode);
        IhallwayGB hallway2 = new StraightHallwayGB(hallwayNode, node2);
        node1.setLeftHallway(hallway1);
        hallwayNode.setRightHallway(hallway1);
        hallwayNode.setLeftHallway(hallway2);
        node2.setRightHallway(hallway2);
    }

    /// <summary>
    /// The join point goes one column left of the leftmost incoming predecessor, on the right
    /// predecessor's row, or beside an up or down one when it has none.
    /// </summary>
    public override void placeFinalJoinPoint(IActivityVertex joinPoint, ref IGrid2D gridObject)
    {
        IActivityVertex rightNode = joinPoint.getRightNodeDirIn();
        IActivityVertex upNode = joinPoint.getUpNodeDirIn();
        IActivityVertex downNode = joinPoint.getDownNodeDirIn();
        // Lowest x among the incoming neighbours that are set. Example: right at x=5 and up at x=3
        // give 3, which becomes 2 after the decrement below.
        int minNodeX = int.MaxValue;
        if (rightNode != null && minNodeX > rightNode.getXPosition())
        {
            minNodeX = (int)rightNode.getXPosition();
            DebugInfo.normal("rightNode.getXPosition(): " +  rightNode.getXPosition());
        }
        if (upNode != null && minNodeX > upNode.getXPosition())
        {
            minNodeX = (int)upNode.getXPosition();
            DebugInfo.normal("upNode.getXPosition(): " + upNode.getXPosition());
        }
        if (downNode != null && minNodeX > downNode.getXPosition())
        {
            minNodeX = (int)downNode.getXPosition();
            DebugInfo.normal("downNode.getXPosition(): " + downNode.getXPosition());
        }

        minNodeX -= 1;
        // The row is the right neighbour's row if there is one, else one less than the up
        // neighbour's, else one more than the down neighbour's. At least one incoming neighbour
        // must be set, since the last branch reads downNode.
        int joinY = rightNode != null ? (int)rightNode.getYPosition() : upNode != null ? (int)upNode.getYPosition() - 1 : (int)downNode.getYPosition() + 1;
        joinPoint.setXPosition(minNodeX);
        joinPoint.setYPosition(joinY);
        
        if (rightNode != null)
        {
            // Filler rooms are laid along the right neighbour's row, from its column to the join
            // point, before the join point itself is placed.
            placeEmptyNodesBetweenNodes(rightNode, joinPoint, ref gridObject);
        }
        // If the target cell is occupied, the static createSpace pushes it aside before place is
        // called.
        if (!gridObject.isEmpty(minNodeX, joinY))
        {
            IDirectionGB.createSpace(joinPoint, this, new Vector2Int(minNodeX, joinY), ref gridObject, true);
        }
        gridObject.place(minNodeX, joinY, joinPoint);

        // An up neighbour that is not already at minNodeX on its own row is pulled into that
        // column, and the gap to its own right node is refilled with empty rooms. setXPosition
        // runs first so that the filler stops at the new column.
        if (upNode != null && gridObject.getPosition(minNodeX, (int)upNode.getYPosition()) != upNode)
        {
            gridObject.remove((int)upNode.getXPosition(), (int)upNode.getYPosition());
            upNode.setXPosition(minNodeX);
            placeEmptyNodesBetweenNodes(upNode.getRightNode(), upNode, ref gridObject);
            if (!gridObject.isEmpty(minNodeX, (int)upNode.getYPosition()))
            {                
                IDirectionGB.createSpace(upNode, this, new Vector2Int(minNodeX, (int)upNode.getYPosition()), ref gridObject, true);
            }
            gridObject.place(minNodeX, (int)upNode.getYPosition(), upNode);
        }
        // Same steps as for the up neighbour, on the down neighbour's row.
        if (downNode != null && gridObject.getPosition(minNodeX, (int)downNode.getYPosition()) != downNode)
        {
            gridObject.remove((int)downNode.getXPosition(), (int)downNode.getYPosition());
            downNode.setXPosition(minNodeX);
            placeEmptyNodesBetweenNodes(downNode.getRightNode(), downNode, ref gridObject);
            if (!gridObject.isEmpty(minNodeX, (int)downNode.getYPosition()))
            {
                IDirectionGB.createSpace(downNode, this, new Vector2Int(minNodeX, (int)downNode.getYPosition()), ref gridObject, true);
            }
            gridObject.place(minNodeX, (int)downNode.getYPosition(), downNode);
        }
    }

    /// <summary>
    /// Builds a chain on startNode's row with one empty hallway room per cell, from startX - 1 down
    /// to endX + 1, each linked left to the next, and links the last one to endNode. Example:
    /// startX=7 and endX=4 add rooms at 6 and 5; with startX=5 no room is made and startNode links
    /// straight to endNode. endNode's own row is not read.
    /// </summary>
    public override void placeEmptyNodesBetweenNodes(IActivityVertex startNode, IActivityVertex endNode, ref IGrid2D grid)
    {
        int startX = (int)startNode.getXPosition();
        int startY = (int)startNode.getYPosition();
        int endX = (int)endNode.getXPosition();

        int shiftRight = startX - endX;
        int first = startX - 1;
        IActivityVertex node = startNode;

        IActivityFactory factory = ActivityFactory.getInstance();
        while (first > endX)
        {
            IActivityVertex secondNode = factory.createEmptyHallway();
            IhallwayGB hallwaySecond = new StraightHallwayGB(node, secondNode);
            node.setLeftHallway(hallwaySecond);
            secondNode.setRightHallway(hallwaySecond);
            Vector2Int posi = new Vector2Int(first, startY);
            // An occupied cell is cleared with the static createSpace before the new room goes in.
            if (!grid.isEmpty(first, startY))
            {
                IDirectionGB.createSpace(secondNode, this, posi, ref grid, false);
            }
            grid.place(first, startY, secondNode);
            first--;
            node = secondNode;
        }
        IhallwayGB hallwayEnd = new StraightHallwayGB(node, endNode);
        node.setLeftHallway(hallwayEnd);
        endNode.setRightHallway(hallwayEnd);
    }

    /// <summary>
    /// Returns at once; leftward moves in this class go through moveAllToDirectionOrCreateHallway
    /// and createSpace.
    /// </summary>
    public override void moveAllToDirection(IActivityVertex actualNode, ref IGrid2D gridObject)
    {
        return;
    }

    /// <summary>
    /// First checks whether rightNode and every placed node in its up and down chains can each move
    /// one column left: the target cell must be empty and must not be (newPosX, newPosY). Because
    /// &amp;&amp; binds tighter than ||, each test reads "occupied OR (same x AND same y)". If all
    /// checks pass, the nodes move and their placed right neighbours are handled by recursion.
    /// Otherwise, if addHallway is set and the cell left of rightNode is free, an empty hallway
    /// room goes there. Every path returns false.
    /// </summary>
    public override bool moveAllToDirectionOrCreateHallway(int newPosX, int newPosY, ref IGrid2D gridObject, IActivityVertex rightNode, bool addHallway, IActivityFactory fc, IActivityVertex startNode)
    {
        IActivityVertex upNode = rightNode.getUpNode();
        IActivityVertex downNode = rightNode.getDownNode();
        bool allPlaceable = true;

        if (rightNode.isPlaced())
        {
            if (!gridObject.isEmpty((int)rightNode.getXPosition() - 1, (int)rightNode.getYPosition()) || (int)rightNode.getXPosition() - 1 == newPosX && (int)rightNode.getYPosition() == newPosY)
            {
                allPlaceable = false;
            }
        }
        while (upNode != null && allPlaceable)
        {            
            if (upNode.isPlaced())
            {
                if (!gridObject.isEmpty((int)upNode.getXPosition() - 1, (int)upNode.getYPosition()) || (int)upNode.getXPosition() - 1 == newPosX && (int)upNode.getYPosition() == newPosY)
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
                if (!gridObject.isEmpty((int)downNode.getXPosition() - 1, (int)downNode.getYPosition()) || (int)downNode.getXPosition() - 1 == newPosX && (int)downNode.getYPosition() == newPosY)
                {
                    allPlaceable = false;
                    break;
                }
            }
            downNode = downNode.getDownNode();
        }
        // The chains are read again because the checks above advanced upNode and downNode.
        upNode = rightNode.getUpNode();
        downNode = rightNode.getDownNode();

        if (allPlaceable)
        {
            List<IActivityVertex> moreVertical = new List<IActivityVertex>();
            gridObject.remove((int)rightNode.getXPosition(), (int)rightNode.getYPosition());
            gridObject.place((int)rightNode.getXPosition() - 1, (int)rightNode.getYPosition(), rightNode);
            if (rightNode.getRightNode() != null && rightNode.getRightNode().isPlaced())
            {
                moreVertical.Add(rightNode.getRightNode());
            }
            while (upNode != null)
            {
                if (upNode.isPlaced())
                {
                    gridObject.remove((int)upNode.getXPosition(), (int)upNode.getYPosition());
                    gridObject.place((int)upNode.getXPosition() - 1, (int)upNode.getYPosition(), upNode);
                    if (upNode.getRightNode() != null && upNode.getRightNode().isPlaced())
                    {
                        moreVertical.Add(upNode.getRightNode());
                    }
                }
                upNode = upNode.getUpNode();
            }
            while (downNode != null)
            {
                if (downNode.isPlaced())
                {
                    gridObject.remove((int)downNode.getXPosition(), (int)downNode.getYPosition());
                    gridObject.place((int)downNode.getXPosition() - 1, (int)downNode.getYPosition(), downNode);
                    if (downNode.getRightNode() != null && downNode.getRightNode().isPlaced())
                    {
                        moreVertical.Add(downNode.getRightNode());
                    }
                }
                downNode = downNode.getDownNode();
            }
            for (int i = 0; i < moreVertical.Count; i++)
            {
                // The reserved cell (newPosX, newPosY) stays off-limits through the recursion, and
                // each neighbour is passed as its own startNode with addHallway true.
                moveAllToDirectionOrCreateHallway(newPosX, newPosY, ref gridObject, moreVertical[i], true, fc, moreVertical[i]);
            }
        }
        else if (addHallway)
        {
            if (gridObject.isEmpty((int)rightNode.getXPosition() - 1, (int)rightNode.getYPosition()))
            {
                IActivityVertex hallwayNode;
                // The hallway room's direction and endpoint order follow the link: Left from
                // rightNode to its left node when rightNode has an outgoing left node, else Right
                // from that left node to rightNode.
                if (rightNode.getLeftNodeDirOut() != null)
                {
                    hallwayNode = fc.createEmptyHallway(getInstance(), rightNode, rightNode.getLeftNode());
                }
                else
                {
                    hallwayNode = fc.createEmptyHallway(RightDirectionGB.getInstance(), rightNode.getLeftNode(), rightNode);
                }
                gridObject.place((int)rightNode.getXPosition() - 1, (int)rightNode.getYPosition(), hallwayNode);
            }
        }
        return false;
    }

    /// <summary>
    /// Moves actualNode from (x, y) to (x - 1, y). If that cell is taken, the run starting there is
    /// measured with getLengths and pushed left by createSpace. The right neighbours createSpace
    /// left unmoved are then pushed onto actualStack, so the calling createSpace loop handles them
    /// in its current column.
    /// </summary>
    public override void placeToGrid(IActivityVertex actualNode, int x, int y, ref IGrid2D gridObject, bool addEmptyHallways, ref Stack<IActivityVertex> actualStack)
    {
        Stack<IActivityVertex> lastOutNodes = null;
        if (!gridObject.isEmpty(x - 1, y))
        {
            getLengths(new Vector2Int(x - 1, y), out int shiftLengthDir, out int shiftLengthOppositeDir, ref gridObject);
            createSpace(new Vector2Int(x - 1, y), shiftLengthDir, ref gridObject, false, out lastOutNodes);
        }
        gridObject.place((x - 1), y, actualNode);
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
