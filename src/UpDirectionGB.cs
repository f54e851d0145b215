/*
 * Implements the upward direction for laying out an activity graph on a 2D grid, where up means y
 * + 1. Nodes are linked with StraightHallwayGB objects, set as the lower node's up hallway and the
 * upper node's down hallway. A node's descendants are spread over its free Left, Up and Right
 * directions, and join points are placed above their predecessors. When a target cell is taken,
 * getLengths measures the occupied run and createSpace lifts it row by row from the top, with
 * placeToGrid and createSpace calling each other to clear cells further up. getInstance returns
 * one lazily created shared instance, which direction lists compare against.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpDirectionGB : IDirectionGB
{
    /// <summary>
    /// Shared instance, created on the first getInstance call; placeNodesbyDescendant relies on
    /// getInstance returning this same object, because direction lists are searched and edited with
    /// Contains and Remove.
    /// </summary>
    private static UpDirectionGB upDirection;

    public UpDirectionGB()
    {

    }

    public static IDirectionGB getInstance()
    {
        if (upDirection == null)
        {
            upDirection = new UpDirectionGB();
        }

        return upDirection;
    }

    public override void placeToDirection(IActivityVertex node, IActivityVertex nextNode)
    {
        // The new hallway runs from node up to nextNode, so nextNode is treated as the upper node.
        IhallwayGB hallway = new StraightHallwayGB(node, nextNode);
        node.setUpHallway(hallway);
        nextNode.setDownHallway(hallway);

        DebugInfo.warning("actualNode: " + node.getFullID() + " , nextNode: " + nextNode.getFullID() + " , placeToDirection: " + this);
    }

    public override List<IDirectionGB> getAllAvailableDirections(IActivityVertex actualNode)
    {
        // Down is never offered. The list order Left, Up, Right keeps the two entries picked by
        // randomI and randomI + 1 in placeNodesbyDescendant side by side.
        List<IDirectionGB> allDirections = new List<IDirectionGB>();
        if (actualNode.getLeftHallway() == null)
        {
            allDirections.Add(LeftDirectionGB.getInstance());
        }

        if (actualNode.getUpHallway() == null)
        {
            allDirections.Add(UpDirectionGB.getInstance());
        }

        if (actualNode.getRightHallway() == null)
        {
            allDirections.Add(RightDirectionGB.getInstance());
        }

        return allDirections;
    }

    public override void placeJoinPoint(IActivityVertex actualNode, List<IActivityVertex> actualDirectedIn, List<IDirectionGB.DirectionEnumGB?> directionsFromPredecessor, ref IGraph graph)
    {
        // actualDirectedIn and directionsFromPredecessor are parallel lists indexed by
        // predecessor; a null entry or a Down direction adds nothing.
        for (int i = 0; i < actualDirectedIn.Count; i++)
        {
            IDirectionGB.DirectionEnumGB? direction = directionsFromPredecessor[i];
            if (direction != null)
            {
                switch (direction)
                {
                    case IDirectionGB.DirectionEnumGB.Left:
                        // A predecessor coming from the side is joined through
                        // connectToJoinPointWithEmpty, and the graph's activity count grows by
                        // one. An Up predecessor gets a direct straight hallway below the join
                        // point and no count change.
                        IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
                        graph.addNumberOfActivities(1);
                        break;
                    case IDirectionGB.DirectionEnumGB.Up:
                        this.placeToDirection(actualDirectedIn[i], actualNode);

                        break;
                    case IDirectionGB.DirectionEnumGB.Right:
                        IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
                        graph.addNumberOfActivities(1);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    protected override void placeNodesbyDescendant(IActivityVertex actualNode, List<IActivityVertex> byDescendant, ref List<IDirectionGB> allDirections, ILevelPRNG rnd)
    {
        switch (byDescendant.Count)
        {
            case 1:
                // A single descendant takes a random free direction, which is then removed so that
                // no other descendant reuses it.
                int random = rnd.getRandomInt(allDirections.Count - 1);
                allDirections[random].placeToDirection(actualNode, byDescendant[0]);
                allDirections.RemoveAt(random);

                break;
            case 2:
                // With Up alone free, one empty node above branches left and up.
                if (allDirections.Count == 1 && allDirections.Contains(this))
                {
                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, LeftDirectionGB.getInstance(), this, byDescendant[0], byDescendant[1]);
                    allDirections.Remove(this);
                }
                // With Up and another direction free, two adjacent free directions are taken.
                // randomI stops at Count - 2 so that randomI + 1 stays in range.
                else if (allDirections.Contains(this))
                {
                    int randomI = rnd.getRandomInt(allDirections.Count - 2);

                    allDirections[randomI].placeToDirection(actualNode, byDescendant[0]);
                    allDirections[randomI + 1].placeToDirection(actualNode, byDescendant[1]);
                    allDirections.RemoveAt(randomI);
                    allDirections.RemoveAt(randomI);
                }
                else
                {
                    // Up is not free here, so the empty node gets Up plus Left when Left is free,
                    // otherwise Right; only that side direction is removed from allDirections.
                    IDirectionGB newDirection;
                    if (allDirections.Contains(LeftDirectionGB.getInstance()))
                    {
                        newDirection = LeftDirectionGB.getInstance();
                    }
                    else if (allDirections.Contains(RightDirectionGB.getInstance()))
                    {
                        newDirection = RightDirectionGB.getInstance();
                    }
                    else
                    {
                        DebugInfo.error("!allDirections.Contains(RightDirectionGB.getInstance())");
                        newDirection = RightDirectionGB.getInstance();
                    }



                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, newDirection, byDescendant[0], byDescendant[1]);
                    allDirections.Remove(newDirection);

                }

                break;
            case 3:

                // With a down predecessor, the first three entries of allDirections are used in
                // list order and then removed from the front; the list must hold at least three
                // entries.
                if (actualNode.getDownNodeDirIn() != null)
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
                    // Without a down predecessor, the first descendant goes straight up, and the
                    // other two hang off an empty node that uses Up plus Left when free, otherwise
                    // Right.
                    this.placeToDirection(actualNode, byDescendant[0]);
                    allDirections.Remove(this);

                    IDirectionGB newDirection;

                    if (allDirections.Contains(LeftDirectionGB.getInstance()))
                    {
                        newDirection = LeftDirectionGB.getInstance();
                    }
                    else if (allDirections.Contains(RightDirectionGB.getInstance()))
                    {
                        newDirection = RightDirectionGB.getInstance();
                    }
                    else
                    {
                        DebugInfo.error("!allDirections.Contains(DownDirectionGB.getInstance())");
                        newDirection = RightDirectionGB.getInstance();
                    }

                    IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, newDirection, byDescendant[1], byDescendant[2]);
                    allDirections.Remove(newDirection);
                }

                break;
            default:
                break;
        }

        // Every descendant is marked with Up as its direction, whichever direction placed it; this
        // also runs for counts outside 1 to 3, where nothing was placed.
        for (int i = 0; i < byDescendant.Count; i++)
        {
            byDescendant[i].setDirection(this);
        }
    }



    public override IDirectionGB getOppositeDirection()
    {
        return DownDirectionGB.getInstance();
    }

    public override IhallwayGB getHallwayByDirection(IActivityVertex activityNode)
    {
        return activityNode.getUpHallway();
    }

    public override void getLengths(Vector2Int newPosition, out int shiftLengthDir, out int shiftLengthOppositeDir, ref IGrid2D gridObject)
    {
        int xPos = newPosition.getX();
        int yPos = newPosition.getY();
        shiftLengthDir = 0;
        shiftLengthOppositeDir = 0;

        // Counts occupied cells upward from newPosition, then downward, and both counts include
        // the start cell. Example: cells at y 3 and 4 taken, with y 5 and y 2 empty, give
        // shiftLengthDir 2 and shiftLengthOppositeDir 1 from y 3.
        while (!gridObject.isEmpty(xPos, yPos))
        {
            shiftLengthDir++;
            yPos++;
        }

        yPos = newPosition.getY();

        while (!gridObject.isEmpty(xPos, yPos))
        {
            shiftLengthOppositeDir++;
            yPos--;
        }
    }

    public override Vector2Int getShiftPosition(int x, int y)
    {
        return new Vector2Int(x, ++y);
    }

    public override void createSpace(Vector2Int newPosition, int shiftLengthDir, ref IGrid2D gridObject, bool addEmptyHallways, out Stack<IActivityVertex> lastOutNodes)
    {
        int xPos = newPosition.getX();
        int yPos = newPosition.getY();
        int startXpos = xPos;

        // Topmost row of the occupied run. Rows are lifted from the top down, so the row above is
        // already out of the way when the next one moves; y 3 with length 2 processes row 4, then
        // row 3.
        int lastRowPos = shiftLengthDir + yPos - 1;

        Stack<IActivityVertex> actualStack = new Stack<IActivityVertex>();
        // Placed down neighbours found while lifting one row; they seed the next, lower row.
        Stack<IActivityVertex> testDownStack = new Stack<IActivityVertex>();

        IActivityVertex node, nodeHelperLeft, nodeHelperRight;
        // Nodes already handled across all rows, so a node reached through several chains moves
        // only once.
        List<IActivityVertex> passedNoded = new List<IActivityVertex>();

        while (lastRowPos >= yPos)
        {
            // Each row starts from the cell in the start column, on top of any down neighbours
            // carried over from the row above.
            actualStack.Push(gridObject.getPosition(xPos, lastRowPos));

            while (actualStack.Count > 0)
            {
                nodeHelperRight = null;
                nodeHelperLeft = null;
                node = actualStack.Pop();

                if (passedNoded.Contains(node))
                {
                    continue;
                }

                // placeToGrid puts the node at lastRowPos + 1 and may push extra nodes onto
                // actualStack when the cell above was itself taken.
                placeToGrid(node, (int)node.getXPosition(), lastRowPos, ref gridObject, false, ref actualStack);
                passedNoded.Add(node);
                nodeHelperLeft = node.getLeftNode();
                nodeHelperRight = node.getRightNode();

                // For the popped node, down neighbours in the start column are not queued, because
                // the next row already starts from that column.
                if (node.getDownNode() != null && node.getDownNode().isPlaced() && xPos != node.getXPosition())
                {
                    testDownStack.Push(node.getDownNode());
                }

                while (nodeHelperLeft != null)
                {
                    // A chain member is skipped (but marked passed) when it is unplaced, already
                    // at lastRowPos + 1, or handled before. The others are lifted in their own
                    // column but from this row.
                    if (!(nodeHelperLeft.isPlaced() && ((int)nodeHelperLeft.getYPosition() != lastRowPos + 1)) || passedNoded.Contains(nodeHelperLeft))
                    {
                        passedNoded.Add(nodeHelperLeft);
                        nodeHelperLeft = nodeHelperLeft.getLeftNode();
                        continue;
                    }
                    placeToGrid(nodeHelperLeft, (int)nodeHelperLeft.getXPosition(), lastRowPos, ref gridObject, false, ref actualStack);

                    if (nodeHelperLeft.getDownNode() != null && nodeHelperLeft.getDownNode().isPlaced())
                    {
                        testDownStack.Push(nodeHelperLeft.getDownNode());
                    }

                    passedNoded.Add(nodeHelperLeft);
                    nodeHelperLeft = nodeHelperLeft.getLeftNode();
                }

                while (nodeHelperRight != null)
                {
                    if (!(nodeHelperRight.isPlaced() && ((int)nodeHelperRight.getYPosition() != lastRowPos + 1)) || passedNoded.Contains(nodeHelperRight))
                    {
                        passedNoded.Add(nodeHelperRight);

                        nodeHelperRight = nodeHelperRight.getRightNode();
                        continue;
                    }
                    placeToGrid(nodeHelperRight, (int)nodeHelperRight.getXPosition(), lastRowPos, ref gridObject, false, ref actualStack);

                    if (nodeHelperRight.getDownNode() != null && nodeHelperRight.getDownNode().isPlaced())
                    {
                        testDownStack.Push(nodeHelperRight.getDownNode());
                    }
                    passedNoded.Add(nodeHelperRight);

                    nodeHelperRight = nodeHelperRight.getRightNode();
                }
            }


            lastRowPos--;
            actualStack = testDownStack;
            testDownStack = new Stack<IActivityVertex>();
        }

        // Hands back the placed down neighbours found under the lowest lifted row, so that
        // placeToGrid can pass them on to the enclosing createSpace.
        lastOutNodes = actualStack;
    }

    public override void setNodeHallways(IActivityVertex hallwayNode, IActivityVertex node1, IActivityVertex node2)
    {
        // Chains node1 up to hallwayNode and hallwayNode up to node2, so hallwayNode sits between
        // them.
        IhallwayGB hw1 = new StraightHallwayGB(node1, hallwayNode);
        IhallwayGB hw2 = new StraightHallwayGB(hallwayNode, node2);

        node1.setUpHallway(hw1);
        hallwayNode.setDownHallway(hw1);
        hallwayNode.setUpHallway(hw2);
        node2.setDownHallway(hw2);
    }

    /// <summary>
    /// Places the join point one row above the highest of its incoming nodes, in the column of its
    /// down predecessor, or beside a side one when it has none. Side predecessors are then raised
    /// to that same row.
    /// </summary>
    public override void placeFinalJoinPoint(IActivityVertex joinPoint, ref IGrid2D gridObject)
    {
        IActivityVertex downNode = joinPoint.getDownNodeDirIn();
        IActivityVertex rightNode = joinPoint.getRightNodeDirIn();
        IActivityVertex leftNode = joinPoint.getLeftNodeDirIn();
        // Starts at int.MinValue so the first non-null predecessor sets it; the highest
        // predecessor row plus one is then used. Example: down at (3, 5) and right at (4, 7) give
        // yPos 8 and xPos 3.
        int yPos = int.MinValue;

        if (downNode != null && yPos < downNode.getYPosition())
        {
            yPos = (int)downNode.getYPosition();
        }

        if (rightNode != null && yPos < rightNode.getYPosition())
        {
            yPos = (int)rightNode.getYPosition();
        }

        if (leftNode != null && yPos < leftNode.getYPosition())
        {
            yPos = (int)leftNode.getYPosition();
        }

        yPos++;
        // Without a down predecessor the join point goes beside its left or right predecessor.
        int xPos = downNode != null ? (int)downNode.getXPosition() : leftNode != null ? (int)leftNode.getXPosition() + 1 : (int)rightNode.getXPosition() - 1;

        joinPoint.setXPosition(xPos);
        joinPoint.setYPosition(yPos);
        if (downNode != null)
        {
            // Fills the column between the down predecessor and the join point with empty hallway
            // nodes, one for each skipped row.
            placeEmptyNodesBetweenNodes(downNode, joinPoint, ref gridObject);
        }

        if (!gridObject.isEmpty(xPos, yPos))
        {
            IDirectionGB.createSpace(joinPoint, this, new Vector2Int(xPos, yPos), ref gridObject, true);
        }
        gridObject.place(xPos, yPos, joinPoint);

        // A side predecessor that is not already in the join row is taken out of its old cell and
        // moved to yPos. It is then linked back to its own down node through empty nodes and
        // placed, with space cleared first if the cell is taken. Its down node must exist here.
        if (rightNode != null && gridObject.getPosition((int)rightNode.getXPosition(), yPos) != rightNode)
        {
            gridObject.remove((int)rightNode.getXPosition(), (int)rightNode.getYPosition());
            rightNode.setYPosition(yPos);
            placeEmptyNodesBetweenNodes(rightNode.getDownNode(), rightNode, ref gridObject);

            if (!gridObject.isEmpty((int)rightNode.getXPosition(), yPos))
            {
                IDirectionGB.createSpace(rightNode, this, new Vector2Int((int)rightNode.getXPosition(), yPos), ref gridObject, true);
            }
            gridObject.place((int)rightNode.getXPosition(), yPos, rightNode);
        }

        if (leftNode != null && gridObject.getPosition((int)leftNode.getXPosition(), yPos) != leftNode)
        {
            gridObject.remove((int)leftNode.getXPosition(), (int)leftNode.getYPosition());
            leftNode.setYPosition(yPos);
            placeEmptyNodesBetweenNodes(leftNode.getDownNode(), leftNode, ref gridObject);

            if (!gridObject.isEmpty((int)leftNode.getXPosition(), yPos))
            {
                IDirectionGB.createSpace(leftNode, this, new Vector2Int((int)leftNode.getXPosition(), yPos), ref gridObject, true);
            }
            gridObject.place((int)leftNode.getXPosition(), yPos, leftNode);

        }

    }

    public override void placeEmptyNodesBetweenNodes(IActivityVertex startNode, IActivityVertex endNode, ref IGrid2D grid)
    {
        int startNodeYPos = (int)startNode.getYPosition();
        int startNodeXPos = (int)startNode.getXPosition();
        int endNodeYPos = (int)endNode.getYPosition();
        int rowCount = endNodeYPos - startNodeYPos;
        int yPos = startNodeYPos + 1;
        IActivityVertex node, actualNode = startNode;

        IhallwayGB hw;
        IActivityFactory activityFactory = ActivityFactory.getInstance();

        // Adds one empty node for each row strictly between the two nodes, in startNode's column,
        // each linked upward from the previous one. With start at row 5 and end at row 8, rows 6
        // and 7 are filled and three hallways are made; adjacent rows create no empty node.
        while (yPos < endNodeYPos)
        {
            node = activityFactory.createEmptyHallway();

            hw = new StraightHallwayGB(actualNode, node);
            actualNode.setUpHallway(hw);
            node.setDownHallway(hw);

            Vector2Int newPos = new Vector2Int(startNodeXPos, yPos);

            if (!grid.isEmpty(startNodeXPos, yPos))
            {
                // A taken cell is first cleared with the shared createSpace, with empty hallways
                // turned off.
                IDirectionGB.createSpace(node, this, newPos, ref grid, false);
            }

            grid.place(startNodeXPos, yPos, node);
            yPos++;
            actualNode = node;
        }

        // The last node in the chain, or startNode itself when no row was skipped, is linked to
        // endNode.
        hw = new StraightHallwayGB(actualNode, endNode);
        actualNode.setUpHallway(hw);
        endNode.setDownHallway(hw);
    }

    /// <summary>
    /// Lifts actualNode and its whole left/right chain by one row, but only when the cells above
    /// actualNode and its chain are empty. Placed down neighbours of the node and its chain members
    /// are lifted recursively.
    /// </summary>
    public override void moveAllToDirection(IActivityVertex actualNode, ref IGrid2D gridObject)
    {
        int yPos = (int)actualNode.getYPosition();
        // Chain members are checked against actualNode's row only, since they are assumed to share
        // it.
        bool free = gridObject.isEmpty((int)actualNode.getXPosition(), yPos + 1);
        for (IActivityVertex n = actualNode.getRightNode(); n != null && free; n = n.getRightNode())
        {
            free = gridObject.isEmpty((int)n.getXPosition(), yPos + 1);
        }
        for (IActivityVertex n = actualNode.getLeftNode(); n != null && free; n = n.getLeftNode())
        {
            free = gridObject.isEmpty((int)n.getXPosition(), yPos + 1);
        }
        if (free)
        {
            // The node and its chain are lifted before their down neighbours, which then recurse
            // into the cells just emptied.
            gridObject.remove((int)actualNode.getXPosition(), yPos);
            gridObject.place((int)actualNode.getXPosition(), yPos + 1, actualNode);

            IActivityVertex nodeHelperRight = actualNode.getRightNode();
            IActivityVertex nodeHelperLeft = actualNode.getLeftNode();

            while (nodeHelperRight != null)
            {
                gridObject.place((int)nodeHelperRight.getXPosition(), yPos + 1, nodeHelperRight);
                gridObject.remove((int)nodeHelperRight.getXPosition(), yPos);

                if (nodeHelperRight.getDownNode() != null && nodeHelperRight.getDownNode().isPlaced())
                {
                    moveAllToDirection(nodeHelperRight.getDownNode(), ref gridObject);
                }

                nodeHelperRight = nodeHelperRight.getRightNode();
            }

            while (nodeHelperLeft != null)
            {
                gridObject.place((int)nodeHelperLeft.getXPosition(), yPos + 1, nodeHelperLeft);
                gridObject.remove((int)nodeHelperLeft.getXPosition(), yPos);

                if (nodeHelperLeft.getDownNode() != null && nodeHelperLeft.getDownNode().isPlaced())
                {
                    moveAllToDirection(nodeHelperLeft.getDownNode(), ref gridObject);
                }

                nodeHelperLeft = nodeHelperLeft.getLeftNode();
            }

            if (actualNode.getDownNode() != null && actualNode.getDownNode().isPlaced())
            {
                moveAllToDirection(actualNode.getDownNode(), ref gridObject);
            }
        }
    }

    public override void placeToGrid(IActivityVertex actualNode, int x, int y, ref IGrid2D gridObject, bool addEmptyHallways, ref Stack<IActivityVertex> actualStack)
    {
        Stack<IActivityVertex> moreStack = null;

        // When the cell above is taken, createSpace first lifts the occupied run upward from that
        // cell; the downward count from getLengths is not needed.
        if (!gridObject.isEmpty(x, y + 1))
        {
            int shiftLengthDir, shiftLengthOppositeDirUnused;

            getLengths(new Vector2Int(x,y + 1), out shiftLengthDir, out shiftLengthOppositeDirUnused, ref gridObject);
            createSpace(new Vector2Int(x, y + 1), shiftLengthDir, ref gridObject, false, out moreStack);
        }

        gridObject.place(x, y + 1, actualNode);
        gridObject.remove(x, y);

        // Down neighbours left over from the nested lift go onto the caller's stack, so
        // createSpace lifts them in its current pass.
        if (moreStack != null)
        {
            while (moreStack.Count > 0)
            {
                actualStack.Push(moreStack.Pop());
            }
        }

    }

    public override bool moveAllToDirectionOrCreateHallway(int newPosX, int newPosY, ref IGrid2D gridObject, IActivityVertex downNode, bool addHallway, IActivityFactory fc, IActivityVertex startNode)
    {
        IActivityVertex nodeHelperRight = downNode.getRightNode();
        IActivityVertex nodeHelperLeft = downNode.getLeftNode();
        bool isFree = true;

        // A node blocks the lift when it is placed and the cell above it is taken, or when lifting
        // it would land on the reserved cell (newPosX, newPosY); the reserved cell is checked even
        // for unplaced nodes.
        if ((downNode.isPlaced() && !gridObject.isEmpty((int)downNode.getXPosition(), (int)downNode.getYPosition() + 1))
           || ((int)downNode.getXPosition() == newPosX && (int)downNode.getYPosition() + 1 == newPosY))
        {
            isFree = false;
        }


        while (nodeHelperLeft != null && isFree)
        {
            if ((nodeHelperLeft.isPlaced() && !gridObject.isEmpty((int)nodeHelperLeft.getXPosition(), (int)nodeHelperLeft.getYPosition() + 1))
         || ((int)nodeHelperLeft.getXPosition() == newPosX && (int)nodeHelperLeft.getYPosition() + 1 == newPosY))
            {
                isFree = false;
                break;
            }
            nodeHelperLeft = nodeHelperLeft.getLeftNode();

        }

        while (nodeHelperRight != null && isFree)
        {
            if ((nodeHelperRight.isPlaced() && !gridObject.isEmpty((int)nodeHelperRight.getXPosition(), (int)nodeHelperRight.getYPosition() + 1))
         || ((int)nodeHelperRight.getXPosition() == newPosX && (int)nodeHelperRight.getYPosition() + 1 == newPosY))
            {
                isFree = false;
                break;
            }

            nodeHelperRight = nodeHelperRight.getRightNode();
        }

        nodeHelperLeft = downNode.getLeftNode();
        nodeHelperRight = downNode.getRightNode();

        if (isFree)
        {
            List<IActivityVertex> moveToDownNodes = new List<IActivityVertex>();

            // downNode is lifted without an isPlaced check, while chain members move only when
            // placed. Placed down neighbours are gathered and lifted after the whole row has
            // moved.
            gridObject.remove((int)downNode.getXPosition(), (int)downNode.getYPosition());
            gridObject.place((int)downNode.getXPosition(), (int)downNode.getYPosition() + 1, downNode);

            if (downNode.getDownNode() != null && downNode.getDownNode().isPlaced())
            {
                moveToDownNodes.Add(downNode.getDownNode());
            }

            while (nodeHelperLeft != null)
            {
                if (nodeHelperLeft.isPlaced())
                {
                    gridObject.remove((int)nodeHelperLeft.getXPosition(), (int)nodeHelperLeft.getYPosition());
                    gridObject.place((int)nodeHelperLeft.getXPosition(), (int)nodeHelperLeft.getYPosition() + 1, nodeHelperLeft);

                    if (nodeHelperLeft.getDownNode() != null && nodeHelperLeft.getDownNode().isPlaced())
                    {
                        moveToDownNodes.Add(nodeHelperLeft.getDownNode());
                    }
                }


                nodeHelperLeft = nodeHelperLeft.getLeftNode();
            }

            while (nodeHelperRight != null)
            {
                if (nodeHelperRight.isPlaced())
                {
                    gridObject.remove((int)nodeHelperRight.getXPosition(), (int)nodeHelperRight.getYPosition());
                    gridObject.place((int)nodeHelperRight.getXPosition(), (int)nodeHelperRight.getYPosition() + 1, nodeHelperRight);
                    if (nodeHelperRight.getDownNode() != null && nodeHelperRight.getDownNode().isPlaced())
                    {
                        moveToDownNodes.Add(nodeHelperRight.getDownNode());
                    }
                }


                nodeHelperRight = nodeHelperRight.getRightNode();
            }

            for (int i = 0; i < moveToDownNodes.Count; i++)
            {
                // Recursive calls always allow a hallway, so a down neighbour that cannot be
                // lifted gets an empty hallway node in the free cell above it instead.
                moveAllToDirectionOrCreateHallway(newPosX, newPosY, ref gridObject, moveToDownNodes[i], true, fc, moveToDownNodes[i]);
            }

        }
        else if (addHallway && gridObject.isEmpty((int)downNode.getXPosition(), (int)downNode.getYPosition() + 1))
        {
            IActivityVertex newHallway;

            // The hallway's direction follows the existing link: Up from downNode to its up node
            // when downNode has an outgoing up connection, otherwise Down from the up node to
            // downNode.
            if (downNode.getUpNodeDirOut() != null)

            {
                newHallway = fc.createEmptyHallway(UpDirectionGB.getInstance(), downNode, downNode.getUpNode());
            }
            else
            {
                newHallway = fc.createEmptyHallway(DownDirectionGB.getInstance(), downNode.getUpNode(), downNode);
            }

            gridObject.place((int)downNode.getXPosition(), (int)downNode.getYPosition() + 1, newHallway);
        }


        // True means downNode and its row moved up; false means nothing moved, though a hallway
        // node may have been added.
        return isFree;
    }
}
