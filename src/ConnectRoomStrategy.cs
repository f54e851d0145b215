/*
 * Builds the hallways between the rooms of a space-partitioning tree, working from the deepest
 * layer of sibling pairs up to the root. For each pair it either joins two leaf rooms directly
 * through HallwayFactorySP, or collects the leaf rooms of each subtree that touch the split line
 * and turns them into spans along that line. It then tries straight hallways at random points
 * where the spans overlap, and falls back to a Z hallway when none fits. The shared
 * IConnectionSettings is reset per pair and decides how many extra hallways a pair gets, whether a
 * hallway gets a lock, and which side receives its key. Hallways are recorded on the room nodes as
 * they are made, and later pairs read those links, so the bottom-up order matters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConnectRoomStrategy : IConnectRoomsStrategy
{
    /// <summary>
    /// These two sizes go to the factory and also set the margin wallWidth + hallwayWidth / 2 used
    /// by getIntervals and by the interval containment tests.
    /// </summary>
    private float wallWidth;
    private float hallwayWidth;
    private IConnectionSettings connectionSettings;
    private ILevelPRNG rnd;

    public ConnectRoomStrategy(float wallWidth, float hallwayWidth, IConnectionSettings connectionSettings, ILevelPRNG rnd)
    {
        this.wallWidth = wallWidth;
        this.hallwayWidth = hallwayWidth;
        this.connectionSettings = connectionSettings;
        this.rnd = rnd;
    }

    /// <summary>
    /// Expects the stack from DividePartitioningStrategy: its top is the deepest layer, and each
    /// list holds siblings as adjacent left, right pairs. The pops empty the stack. Returns every
    /// hallway made, in creation order.
    /// </summary>
    public List<IHallwayContainerSP> connectRooms(Stack<List<ISpacePartitioningNode>> layers)
    {
        List<IHallwayContainerSP> hallways = new List<IHallwayContainerSP>();
        // The deepest layer holds only leaves, because dividing stops at the first layer that
        // produces no children, so each of its pairs can be joined directly.
        var leaves = layers.Pop();
        var hf = new HallwayFactorySP(wallWidth, hallwayWidth);

        // Walks pairs from the end: with six nodes, i takes 5, 3, 1 and pairs (4,5), (2,3), (0,1).
        for (int i = leaves.Count - 1; i > 0; i -= 2)
        {
            var left = leaves[i - 1];
            var right = leaves[i];

            // The right node's parent is also the left node's parent, and its split direction
            // decides whether the hallway runs sideways (vertical split) or up and down.
            var leftParent = right.getParent();
            bool vertical = leftParent.isDividedVertically();
            hallways.Add(hf.createHallway(left, right, vertical));
        }
        // Each higher layer is handled after every layer below it, so its subtrees already carry
        // their inner hallways. The root layer holds a single node, so its loop body never runs.
        while (layers.Count > 0)
        {
            var nodeList = layers.Pop();
            for (int i = nodeList.Count - 1; i > 0; i -= 2)
            {
                // Resets the per-pair attempt counter that getNextHallway and
                // isPossibleConnectByZHallway compare against the maximum and minimum.
                connectionSettings.newHallwaySetting();

                var left = nodeList[i - 1];
                var right = nodeList[i];

                var leftParent = right.getParent();
                bool vertical = leftParent.isDividedVertically();
                if (left.isLeaf() && right.isLeaf())
                {   //vertical = right
                    hallways.Add(hf.createHallway(left, right, vertical));
                }
                else
                {
                    List<ISpacePartitioningNode> leftList = new List<ISpacePartitioningNode>();
                    List<ISpacePartitioningNode> rightList = new List<ISpacePartitioningNode>();
                    // Collects only the leaf rooms that border the split line; for a vertical
                    // split these are the rooms touching the left subtree's right edge and the
                    // right subtree's left edge.
                    findPossibleRoomsToConnect(left, right, ref leftList, ref rightList, vertical);

                    string text = "leftList: ";
                    if (DebugInfo.isDebug())
                    {
                        for (int j = 0; j < leftList.Count; j++)
                        {
                            text += leftList[j].print() + " \n";
                        }
                        DebugInfo.normal(text);
                        text = "rightList: ";
                        for (int j = 0; j < rightList.Count; j++)
                        {
                            text += rightList[j].print() + " \n";
                        }
                        text += "\n -------------------------------------------------------";
                        DebugInfo.normal(text);
                    }

                    // Turns each room list into spans along the split line. Rooms already chained
                    // by hallways merge into one span, so a new hallway can land anywhere along
                    // that chain.
                    List <IIntervalSP> leftListIntervals = getIntervals(vertical, leftList);
                    List <IIntervalSP> rightListIntervals = getIntervals(vertical, rightList);
                    if (DebugInfo.isDebug())
                    {
                        text = " vertically divided: " + vertical.ToString();
                        DebugInfo.warning(text);
                        text = "leftListIntervals: ";
                        for (int j = 0; j < leftListIntervals.Count; j++)
                        {
                            text += leftListIntervals[j].print() + " \n";
                        }
                        DebugInfo.normal(text);
                        text = "rightListIntervals: ";
                        for (int j = 0; j < rightListIntervals.Count; j++)
                        {
                            text += rightListIntervals[j].print() + " \n";
                        }
                        text += "\n -------------------------------------------------------";
                        DebugInfo.normal(text);
                    }
                    // Only the right spans are shuffled, so the first overlapping right span found
                    // in findIntervalsToConnect depends on the generator; the left span is drawn
                    // at random there instead.
                    shuffleList(ref rightListIntervals);

                    // Runs at least once per pair, and each further pass adds another hallway
                    // attempt between the same two subtrees until getNextHallway returns false.
                    do
                    {
                        DebugInfo.normal("NEW CONNECTION START");
                        float theNearestDistance;
                        IIntervalSP theNearestInterval, leftInterval;
                        findIntervalsToConnect(leftListIntervals, rightListIntervals, out theNearestDistance, out theNearestInterval, out leftInterval);

                        DebugInfo.normal("leftInterval: " + leftInterval.print());
                        DebugInfo.normal("rightInterval: " + theNearestInterval.print());
                        //return 0 if not intersect, >0 if intersect, size of intersect
                        float intersectionStart, intersectionEnd;
                        float intersectionLength = leftInterval.basicIntersect(theNearestInterval, out intersectionStart, out intersectionEnd);
                        IIntervalSP intersectionInterval;
                        IIntervalSP originalIntersectionInterval;
                        // Two intervals are built because the first is passed by ref and shrunk as
                        // straight attempts fail, while the untouched copy decides how the Z
                        // fallback picks its point.
                        if (intersectionLength > 0)
                        {
                            intersectionInterval = new IntervalSP(intersectionStart, intersectionEnd);
                            originalIntersectionInterval = new IntervalSP(intersectionStart, intersectionEnd);
                        }
                        else
                        {
                            // A non-positive overlap leaves both intervals empty, so the straight
                            // attempts are skipped and connectWithZHallway takes its no-overlap
                            // branch.
                            intersectionInterval = new IntervalSP();
                            originalIntersectionInterval = new IntervalSP();
                        }
                        tryToConnectStraightTillNoIntersectionLeft(ref intersectionInterval, leftInterval, theNearestInterval, vertical, leftListIntervals, rightListIntervals, hf, hallways, leftList, rightList, left, right);

                        // A successful straight hallway leaves the loop with the interval still
                        // non-empty, so only a fully used-up interval leads to the Z fallback.
                        if (intersectionInterval.isEmpty())
                        {
                            connectWithZHallway(originalIntersectionInterval, leftInterval, theNearestInterval, vertical, hf, hallways, leftList, rightList, connectionSettings, left, right);
                        }
                    } while (connectionSettings.getNextHallway());
                }
            }
        }

        return hallways;
    }

    /// <summary>
    /// Dispatches on the split direction. The lists receive leaves in traversal order, which
    /// getIntervals relies on to walk the rooms in position order.
    /// </summary>
    private void findPossibleRoomsToConnect(ISpacePartitioningNode left, ISpacePartitioningNode right,
        ref List<ISpacePartitioningNode> leftList, ref List<ISpacePartitioningNode> rightList, bool vertical)
    {
        if (vertical)
        {
            findLeftRoomsVertical(left, ref leftList);
            findRightRoomsVertical(right, ref rightList);
        }
        else
        {
            findLeftRoomsHorizontal(left, ref leftList);
            findRightRoomsHorizontal(right, ref rightList);
        }
    }

    /// <summary>
    /// For a vertical split the left subtree's rooms must touch its right edge. A right child
    /// always does; a left child does too only under a horizontal split, where both halves span the
    /// full width. The upper child is visited first, so the list runs from the highest y down.
    /// </summary>
    private void findLeftRoomsVertical(ISpacePartitioningNode left, ref List<ISpacePartitioningNode> leftList)
    {
        if (left.isLeaf())
        {
            leftList.Add(left);
            return;
        }

        if (!left.isDividedVertically())
        {
            findLeftRoomsVertical(left.getLeft(), ref leftList);
        }
        findLeftRoomsVertical(left.getRight(), ref leftList);
    }

    /// <summary>
    /// Mirror of findLeftRoomsVertical for rooms touching the right subtree's left edge: the left
    /// child is always taken, and the right child only when the node was split horizontally.
    /// </summary>
    private void findRightRoomsVertical(ISpacePartitioningNode right, ref List<ISpacePartitioningNode> rightList)
    {
        if (right.isLeaf())
        {
            rightList.Add(right);
            return;
        }

        findRightRoomsVertical(right.getLeft(), ref rightList);
        if (!right.isDividedVertically())
        {
            findRightRoomsVertical(right.getRight(), ref rightList);
        }
    }

    /// <summary>
    /// For a horizontal split the upper ("left") subtree must touch its bottom edge: the lower
    /// ("right") child of a horizontal split always does, and both children of a vertical split do.
    /// Under vertical splits the left child comes first, so the list runs in increasing x.
    /// </summary>
    private void findLeftRoomsHorizontal(ISpacePartitioningNode left, ref List<ISpacePartitioningNode> leftList)
    {
        if (left.isLeaf())
        {
            leftList.Add(left);
            return;
        }

        if (left.isDividedVertically())
        {
            findLeftRoomsHorizontal(left.getLeft(), ref leftList);
        }
        findLeftRoomsHorizontal(left.getRight(), ref leftList);
    }

    /// <summary>
    /// Rooms of the lower subtree that touch its top edge: the upper ("left") child always, and the
    /// other child only when the node was split vertically.
    /// </summary>
    private void findRightRoomsHorizontal(ISpacePartitioningNode right, ref List<ISpacePartitioningNode> rightList)
    {
        if (right.isLeaf())
        {
            rightList.Add(right);
            return;
        }

        findRightRoomsHorizontal(right.getLeft(), ref rightList);
        if (right.isDividedVertically())
        {
            findRightRoomsHorizontal(right.getRight(), ref rightList);
        }
    }

    /// <summary>
    /// Builds spans for one side. A span starts at a room and keeps growing while each room's up
    /// (or right) hallway links directly to the next room in the list. It closes at the top (or
    /// right end) of the last linked room minus the margin, and each span keeps its first room as
    /// owner.
    /// </summary>
    private List<IIntervalSP> getIntervals
        (bool vertical, List<ISpacePartitioningNode> list)
    {
        List<IIntervalSP> res = new List<IIntervalSP>();
        // Keeps span ends this far inside the rooms so a hallway centred on a point leaves wall on
        // both sides. With wallWidth 1 and hallwayWidth 2 the margin is 2, so a lone room at y 0
        // with height 10 gives the span 2 to 8.
        float wW = wallWidth + hallwayWidth / 2;
        if (vertical)
        {
            // The list runs from the highest y down, so the walk starts at its last element, the
            // lowest room, and moves upward. The room finders always add at least one leaf, so the
            // list is not empty here.
            var lastP = list[list.Count - 1];
            float leftStartPosition = lastP.getPosition().y + wW;
            float leftEndPosition = -1;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                var h = list[i].getUpHallway();
                DebugInfo.warning(list[i].print());
                if (h != null)
                {
                    DebugInfo.warning(" , actualHallway: " + h.print());
                }
                // Closes the span when this room has no up hallway, is the last room (index 0), or
                // its up hallway does not link straight to the next room above. Otherwise the next
                // room extends the current span.
                if (h == null || i - 1 < 0 || (i - 1 >= 0 && h.isDirectlyConnectedNode(list[i - 1]) == false))
                {
                    leftEndPosition = list[i].getPosition().y + list[i].getHeight() - wW;
                    res.Add(new IntervalSP(leftStartPosition, leftEndPosition, lastP));
                    if (i - 1 >= 0)
                    {
                        // The next span begins at the bottom of the next room up and is owned by
                        // that room.
                        lastP = list[i - 1];
                        leftStartPosition = list[i - 1].getPosition().y;
                    }
                }
            }
        }
        else
        {
            // Horizontal splits give lists in increasing x, so this walk goes forward and follows
            // right-side hallways instead.
            var lastP = list[0];
            float leftStartPosition = lastP.getPosition().x + wW;
            float leftEndPosition = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var h = list[i].getRightHallway();
                if (h == null || i + 1 >= list.Count || (i + 1 < list.Count
                    && h.isDirectlyConnectedNode(list[i + 1]) == false))
                {
                    leftEndPosition = list[i].getPosition().x + list[i].getWidth() - wW;
                    res.Add(new IntervalSP(leftStartPosition, leftEndPosition, lastP));
                    if (i + 1 < list.Count)
                    {
                        lastP = list[i + 1];
                        leftStartPosition = list[i + 1].getPosition().x;
                    }
                }
            }
        }
        return res;
    }

    /// <summary>
    /// Shuffles in place: going from the end, each position n is swapped with an index drawn by
    /// getRandomInt(n).
    /// </summary>
    private void shuffleList<T>(ref List<T> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rnd.getRandomInt(n);
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    /// <summary>
    /// Picks a random left span, then returns the first right span that overlaps it in the shuffled
    /// order. If none overlaps, it keeps the right span with the largest basicIntersect result,
    /// which the caller treats as the nearest.
    /// </summary>
    private void findIntervalsToConnect(List<IIntervalSP> leftListIntervals, List<IIntervalSP> rightListIntervals
        , out float theNearestDistance, out IIntervalSP theNearestInterval, out IIntervalSP leftInterval)
    {
        int indexOfLeftInterval = rnd.getRandomInt(leftListIntervals.Count - 1);
        leftInterval = leftListIntervals[indexOfLeftInterval];
        // Starts at the lowest float so that a real score from the first right span replaces it.
        theNearestDistance = float.MinValue;
        theNearestInterval = null;
        for (int i = 0; i < rightListIntervals.Count; i++)
        {
            var intersect = leftInterval.basicIntersect(rightListIntervals[i]);
            if (intersect > 0)
            {
                theNearestDistance = intersect;
                theNearestInterval = rightListIntervals[i];
                DebugInfo.normal("theNearestDistance: " + theNearestDistance + ",theNearestInterval: " + theNearestInterval.print());
                return;
            }
            else if (intersect > theNearestDistance)
            {
                theNearestDistance = intersect;
                theNearestInterval = rightListIntervals[i];
            }
        }
        DebugInfo.normal("theNearestDistance: " + theNearestDistance + ",theNearestInterval: " + theNearestInterval.print());
    }

    /// <summary>
    /// Each pass draws a random point in what is left of the overlap and asks both spans which room
    /// holds it. If both rooms accept the point, or the error-free parts of the two rooms still
    /// overlap, it builds a straight hallway and stops. Otherwise the two rooms' full overlap is
    /// cut away and the next pass tries elsewhere; the loop ends when the interval is empty.
    /// </summary>
    private void tryToConnectStraightTillNoIntersectionLeft(ref IIntervalSP intersectionInterval, IIntervalSP leftInterval, IIntervalSP theNearestInterval
        , bool verticallyDivided, List<IIntervalSP> leftListIntervals, List<IIntervalSP> rightListIntervals, IHallwayFactorySP hf, List<IHallwayContainerSP> hallways
        , List<ISpacePartitioningNode> leftList, List<ISpacePartitioningNode> rightList, ISpacePartitioningNode left, ISpacePartitioningNode right)
    {
        while (!intersectionInterval.isEmpty())
        {
            float connectionPoint = intersectionInterval.getRandomPoint(rnd);
            DebugInfo.normal("CONNECTION POINT: " + connectionPoint);
            int lockID;
            IIntervalObject leftIntervalObject, rightIntervalObject;
            bool leftContains = leftInterval.contains(verticallyDivided, connectionPoint, out leftIntervalObject, leftList, 0, wallWidth, hallwayWidth, true);
            bool rightContains = theNearestInterval.contains(verticallyDivided, connectionPoint, out rightIntervalObject, rightList, 0, wallWidth, hallwayWidth, false);
            DebugInfo.normal("leftContains: " + leftContains + ",rightContains: " + rightContains);
            DebugInfo.normal("leftIntervalObject: " + leftIntervalObject.print() + "\n rightIntervalObject: " + rightIntervalObject.print()
                + "\n intersectionInterval: " + intersectionInterval.print());
            var leftIntervalWithoutErrors = leftIntervalObject.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, verticallyDivided, true);
            var rightIntervalWithoutErrors = rightIntervalObject.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, verticallyDivided, false);
            DebugInfo.normal("leftIntervalWithoutErrors: " + leftIntervalWithoutErrors.print() + "\n rightIntervalWithoutErrors" + rightIntervalWithoutErrors.print());

            // The point is used as drawn only when both spans report a room containing it under
            // the hallway margins.
            if (leftContains && rightContains)
            {
                DebugInfo.normal("(leftContains && rightContains)");
                var h = hf.createStraightHallway(connectionPoint, leftIntervalObject, rightIntervalObject, verticallyDivided);
                hallways.Add(h);

                // The lock goes on the new hallway and its key into the pair member on the
                // player's side, which the settings fix once, so every key of a run goes to the
                // same side of its pair.
                if (connectionSettings.canPlaceLock(out lockID))
                {
                    addNewLock(lockID, h);
                    DebugInfo.warning("addNewKey: left: " + left.isLeaf() + "\n " + right.isLeaf());
                    addNewKey(lockID, connectionSettings.isPlayerLeftSide(), left, right);
                }
                break;
            }

            var leftLoop = leftIntervalObject.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, verticallyDivided, true);
            var rightLoop = rightIntervalObject.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, verticallyDivided, false);
            DebugInfo.normal("leftIntervalWithoutErrors: " + leftLoop.print() + "\n rightIntervalWithoutErrors" + rightLoop.print());
            IIntervalSP intersection;
            // If the drawn point failed, the error-free parts of both rooms may still overlap, and
            // a point drawn from that overlap is used without another containment check.
            if (leftLoop.intersect(rightLoop, out intersection))
            {
                connectionPoint = intersection.getRandomPoint(rnd);
                var h = hf.createStraightHallway(connectionPoint, leftIntervalObject, rightIntervalObject, verticallyDivided);
                hallways.Add(h);

                if (connectionSettings.canPlaceLock(out lockID))
                {
                    addNewLock(lockID, h);
                    DebugInfo.warning("addNewKey: left: " + left.isLeaf() + "\n " + right.isLeaf());
                    addNewKey(lockID, connectionSettings.isPlayerLeftSide(), left, right);
                }
                break;
            }

            // Cuts the whole overlap of the two rooms just tested out of the interval, so the same
            // room pair is not drawn again; the loop relies on this shrinking to reach an empty
            // interval.
            var leftFullInterval = leftIntervalObject.getFullInterval(wallWidth, hallwayWidth, verticallyDivided);
            var rightFullInterval = rightIntervalObject.getFullInterval(wallWidth, hallwayWidth, verticallyDivided);
            float intersectionStart, intersectionEnd;
            leftFullInterval.basicIntersect(rightFullInterval, out intersectionStart, out intersectionEnd);
            intersectionInterval = intersectionInterval.removeInterval(intersectionStart, intersectionEnd);
        }
    }

    /// <summary>
    /// Chooses one room on each side and joins them with a straight hallway when their facing sides
    /// are free and overlap enough. Otherwise it uses a Z hallway, but only while the attempt count
    /// is below the minimum. No lock is placed on Z hallways.
    /// </summary>
    private void connectWithZHallway(IIntervalSP originalIntersectionInterval, IIntervalSP leftInterval, IIntervalSP theNearestInterval
        , bool verticallyDivided, IHallwayFactorySP hf, List<IHallwayContainerSP> hallways, List<ISpacePartitioningNode> leftList, List<ISpacePartitioningNode> rightList
        , IConnectionSettings connectionSettings
        , ISpacePartitioningNode left, ISpacePartitioningNode right)
    {
        float connectionPoint;
        ISpacePartitioningNode leftNode = null;
        ISpacePartitioningNode rightNode = null;

        // With an overlap, starts from a random point in it and repeats two steps: find each
        // side's nearest room to the point, then move the point to the middle between those rooms.
        // It stops once both rooms stay the same across two passes in a row.
        if (!originalIntersectionInterval.isEmpty())
        {
            DebugInfo.normal("intersectionInterval.isEmpty() has to connect with Zhallway");
            float leftMiddlePoint = float.MinValue;

            connectionPoint = originalIntersectionInterval.getRandomPoint(rnd);

            ISpacePartitioningNode lastLeft, lastRight;
            do
            {
                lastLeft = leftNode;
                lastRight = rightNode;

                leftNode = leftInterval.getTheNearestNode(verticallyDivided, connectionPoint, leftList, 0);
                rightNode = theNearestInterval.getTheNearestNode(verticallyDivided, connectionPoint, rightList, 0);

                leftMiddlePoint = leftNode.getMiddlePoint(rightNode, verticallyDivided);
                DebugInfo.normal("connectionPoint: " + connectionPoint + ", middlePoint: " + leftMiddlePoint);
                DebugInfo.normal("leftNode == lastLeft : " + (leftNode == lastLeft) + " lastRight == rightNode : " + (lastRight == rightNode));
                connectionPoint = leftMiddlePoint;
            } while (lastLeft == null || lastRight == null || leftNode != lastLeft || lastRight != rightNode);
        }
        else
        {
            DebugInfo.normal("intersectionInterval.isEmpty() and intersection is empty -> has to connect with Zhallway");
            // Without an overlap, starts from the middle between the two spans, takes the right
            // room nearest to it and then the left room nearest to that room.
            connectionPoint = leftInterval.getMiddlePoint(theNearestInterval);
            rightNode = theNearestInterval.getTheNearestNode(verticallyDivided, connectionPoint, rightList, 0);
            leftNode = rightNode.getTheNearestNode(verticallyDivided, leftList, 0);
        }

        // Each room side holds one hallway, so the pair is skipped if either facing side is
        // already taken; the attempt still counts in getNextHallway.
        if (isPossibleToConnect(leftNode, rightNode, verticallyDivided))
        {
            if (hf.isPossibleToCreateStraightHallway(leftNode, rightNode, verticallyDivided))
            {
                var h = hf.createStraightHallway(leftNode, rightNode, verticallyDivided);
                hallways.Add(h);

                int lockID;
                if (connectionSettings.canPlaceLock(out lockID))
                {
                    addNewLock(lockID, h);
                    DebugInfo.warning("addNewKey: left: " + left.isLeaf() + "\n " + right.isLeaf());
                    addNewKey(lockID, connectionSettings.isPlayerLeftSide(), left, right);
                }
            }
            else if (connectionSettings.isPossibleConnectByZHallway())
            {
                hallways.Add(hf.createZHallway(leftNode, rightNode, verticallyDivided));
            }
        }
    }

    /// <summary>
    /// True only when the facing sides are free. For a vertical split these are the left room's
    /// right side and the right room's left side; otherwise they are the left room's down side and
    /// the right room's up side.
    /// </summary>
    private bool isPossibleToConnect(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical)
    {
        if (vertical)
        {
            if (left.getRightHallway() != null || right.getLeftHallway() != null)
            {
                return false;
            }
        }
        else
        {
            if (left.getDownHallway() != null || right.getUpHallway() != null)
            {
                return false;
            }
        }

        return true;
    }

    private void addNewLock(int keyID, IHallwayContainerSP hallway)
    {
        hallway.addLock(keyID, rnd);
    }

    /// <summary>
    /// Sends the key to whichever pair member the player side names; that member may be a subtree
    /// rather than a single room.
    /// </summary>
    private void addNewKey(int keyID, bool playerLeftSide, ISpacePartitioningNode leftNode, ISpacePartitioningNode rightNode)
    {
        if (playerLeftSide)
        {
            placeKey(keyID, leftNode);
        }
        else
        {
            placeKey(keyID, rightNode);
        }
    }

    /// <summary>
    /// Descends to a leaf. A missing child sends the search to the other child; otherwise placeLeft
    /// picks a side at random, so the key ends up in one room of the chosen subtree.
    /// </summary>
    private void placeKey(int keyID, ISpacePartitioningNode node)
    {
        if (node.isLeaf())
        {
            node.addKey(keyID);
        }
        else
        {
            if (node.getLeft() == null)
            {
                placeKey(keyID, node.getRight());
            }
            else if (node.getRight() == null)
            {
                placeKey(keyID, node.getLeft());
            }
            else
            {
                placeKey(keyID, connectionSettings.placeLeft() ? node.getLeft() : node.getRight());
            }
        }
    }
}
