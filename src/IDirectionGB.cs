/*
 * Base for the four grid directions, each a singleton, plus static helpers that lay out a node's
 * neighbours on the grid. The placement helpers pick directions from a caller-owned list that they
 * shuffle, draw from and shrink, so the same list carries what is still free across calls. They
 * also record each neighbour's chosen direction on the vertex. Helpers that need room or a bend
 * insert vertices created with ID 'e' and rewire edges around them. The abstract members hold the
 * direction-specific geometry that these helpers call into.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public abstract class IDirectionGB {

    /// <summary>
    /// getDirectionByEnum maps these by name; getAllDirections lists the singletons in a different
    /// order (Left, Right, Up, Down).
    /// </summary>
    public enum DirectionEnumGB{Right,Left,Up,Down};

    /// <summary>
    /// Builds a new list on every call, so callers may shrink or shuffle it freely.
    /// </summary>
    public static List<IDirectionGB> getAllDirections()
    {
        List<IDirectionGB> allDirections = new List<IDirectionGB>();
        allDirections.Add(LeftDirectionGB.getInstance());
        allDirections.Add(RightDirectionGB.getInstance());
        allDirections.Add(UpDirectionGB.getInstance());
        allDirections.Add(DownDirectionGB.getInstance());
        return allDirections;
    }

    public static IDirectionGB getRandomDirectionByUsed(ref List<IDirectionGB> directions, ILevelPRNG rnd)
    {
        // Draws and removes, so successive calls on one list never repeat a direction; a
        // four-direction list is empty after four draws.
        int index = rnd.getRandomInt(directions.Count - 1);
        IDirectionGB drawnDirection = directions[index];
        directions.RemoveAt(index);
        return drawnDirection;
   }

    /// <summary>
    /// Null input, or a value outside the four cases, yields null.
    /// </summary>
    public static IDirectionGB getDirectionByEnum(DirectionEnumGB? enumDirection)
    {
        if(enumDirection != null)
        {
            switch(enumDirection)
            {
                 case DirectionEnumGB.Right:
                      return RightDirectionGB.getInstance();
                 case DirectionEnumGB.Left:
                      return LeftDirectionGB.getInstance();
                 case DirectionEnumGB.Up:
                      return UpDirectionGB.getInstance();
                case DirectionEnumGB.Down:
                      return DownDirectionGB.getInstance();
            }
        }
        return null;
    }

    public static void placeEmptyWithTwoDirectedOut(IActivityVertex actualNode, 
                                                    IDirectionGB direction, 
                                                    IDirectionGB directionFromActual,
                                                    IActivityVertex node1,
                                                    IActivityVertex node2)
    {
        IActivityFactory activityFactory = ActivityFactory.getInstance();
        // The connector vertex sits in directionFromActual from actualNode; node1 turns off it in
        // direction, and node2 continues straight on in directionFromActual.
        IActivityVertex empty = activityFactory.createActivityVertex('e', 0, 0);
        directionFromActual.placeToDirection(actualNode, empty);
        direction.placeToDirection(empty, node1);
        directionFromActual.placeToDirection(empty, node2);
    }

    public static void connectToJoinPointWithEmpty(IActivityVertex actualNode,
     IDirectionGB direction, IDirectionGB directionFromPredecessor, IActivityVertex nodeConnectFrom)
    {
        IActivityFactory activityFactory = ActivityFactory.getInstance();
        IActivityVertex empty = activityFactory.createActivityVertex('e', 0, 0);

        // The inserted vertex inherits the source's direction before it is placed.
        empty.setDirection(nodeConnectFrom.getDirection());

        direction.placeToDirection(nodeConnectFrom, empty);
        IDirectionGB oppositeDirectionFromPredecessor = directionFromPredecessor.getOppositeDirection();
        oppositeDirectionFromPredecessor.placeToDirection(empty, actualNode);

      // The edge bookkeeping matches the placement: empty gets nodeConnectFrom as in-neighbour and
      // actualNode as out-neighbour, and the two setOver calls receive empty together with the
      // vertex it now stands between.
      nodeConnectFrom.setOverActivityDirectedOut(empty, actualNode);
      empty.addActivityDirectedIn(nodeConnectFrom);
      empty.addActivityDirectedOut(actualNode);
      actualNode.setOverActivityDirectedIn(empty, nodeConnectFrom);
    }

    public static void shuffleList(ref List<IDirectionGB> list, ILevelPRNG rnd)
    {
        // Fisher-Yates shuffle from the back: each pass swaps slot n with a slot k drawn by
        // getRandomInt(n). A 4-element list takes 3 swaps, and lists of 0 or 1 stay as they are.
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rnd.getRandomInt(n);
            IDirectionGB temp = list[k];
            list[k] = list[n];
            list[n] = temp;
        }
    }

    protected static void placeOtherNodes(IActivityVertex actualNode, ref List<IActivityVertex> others, List<IDirectionGB> allDirections, IDirectionGB directionBack, ILevelPRNG rnd, IDirectionGB actualDirection)
    {
        // Shuffles the caller's list object in place, then hands out directions by position:
        // others[i] takes allDirections[i].
        shuffleList(ref allDirections, rnd);
        for (int i = 0; i < others.Count; i++)
        {
                // When there are more nodes than free directions, the surplus all go toward
                // directionBack, so several may share it; with no back direction they are logged
                // and left unplaced. Example: 3 free directions and 4 nodes send others[3] back.
                if (allDirections.Count <= i)
                {
                    if (directionBack != null)
                    {
                         directionBack.placeToDirection(actualNode, others[i]);
                         others[i].setDirection(directionBack);
                         DebugInfo.warning("Change direction warning: "+directionBack);
                    }
                    else
                    {
                      DebugInfo.error("placeOtherNodes NO PLACE TO PLACE OTHER NODE");
                    }
                    continue;
                }
        
                allDirections[i].placeToDirection(actualNode, others[i]);
                // The direction used is also stored on the vertex itself.
                others[i].setDirection(allDirections[i]);
                DebugInfo.warning("OTHERS SET DIRECTION: " + allDirections[i]);
        }
    }

    public static void placeNodesDirectedOut(IActivityVertex actualNode, List<IActivityVertex> directedOutOneDirectedIn, bool canUseThisDirection, ILevelPRNG rnd, ref List<IDirectionGB> allDirections, IDirectionGB actualDirection)
    {
        List<IActivityVertex> byDescendant = new List<IActivityVertex>();
        List<IActivityVertex> others = new List<IActivityVertex>();
        // Going back is offered only when actualNode already has a hallway in the opposite
        // direction.
        IDirectionGB directionBack = actualDirection.getOppositeDirection().getHallwayByDirection(actualNode) != null ? actualDirection.getOppositeDirection() : null;
        // Removing from the caller's list keeps the current direction unavailable to later
        // placements that share the list.
        if (!canUseThisDirection)
        {
            allDirections.Remove(actualDirection);
        }
        // Several out-vertices are split: those with a descendant go to the direction-specific
        // placeNodesbyDescendant, and the rest go to placeOtherNodes with whatever directions
        // remain in the list.
        if (directedOutOneDirectedIn.Count > 1)
        {
            IActivityVertex descendant;
            string descendantID = null;

            for (int i = 0; i < directedOutOneDirectedIn.Count; i++)
            {
                descendant = directedOutOneDirectedIn[i].getDescendant();
                if (descendant != null)
                {
                    if (descendantID == null)
                    {
                        descendantID = descendant.getFullID();
                    }
                    else if (descendantID != descendant.getFullID())
                    {
                        // A mismatching descendant is only logged; the vertex is still grouped
                        // with the others that have one.
                        DebugInfo.error("DIFFERENT DESCENDANT !!!: " + descendant.getFullID() + " , descendantID: " + descendantID);
                    }

                    byDescendant.Add(directedOutOneDirectedIn[i]);
                }
                else
                {
                    others.Add(directedOutOneDirectedIn[i]);
                }
            }
            actualDirection.placeNodesbyDescendant(actualNode, byDescendant, ref allDirections, rnd);
            placeOtherNodes(actualNode, ref others, allDirections, directionBack, rnd, actualDirection);
        }
        else if (directedOutOneDirectedIn.Count == 1)
        {
             // A single out-vertex takes a random free direction; unlike the other branch, the
             // chosen direction is not removed from the list.
             int random = rnd.getRandomInt(allDirections.Count - 1);
          
             allDirections[random].placeToDirection(actualNode, directedOutOneDirectedIn[0]);
             // A vertex with a descendant records actualDirection rather than the drawn direction,
             // even though it was placed in the drawn one.
             if (directedOutOneDirectedIn[0].getDescendant() != null)
             {
                  DebugInfo.warning("ALONE DESCENDANT NOT NULL: "+actualDirection);
                  directedOutOneDirectedIn[0].setDirection(actualDirection);
             }
             else
             {
                  directedOutOneDirectedIn[0].setDirection(allDirections[random]);
                  DebugInfo.warning("ALONE SET DIRECTION: "+allDirections[random]);
             }
        }
    }

    /* H E L P   F U N K C E */
    public static void createSpace(IActivityVertex actualNode, IDirectionGB directionShift, Vector2Int newPosition, ref IGrid2D gridObject, bool addEmptyHallways)
    {
        int shiftLengthDir;
        int shiftLengthOppositeDir;

        // The subclass reports how far the shift reaches from newPosition; only shiftLengthDir is
        // passed on to its createSpace.
        directionShift.getLengths(newPosition, out shiftLengthDir, out shiftLengthOppositeDir, ref gridObject);
        DebugInfo.normal("directionShift: " + directionShift + " ,newPosition: [" + newPosition.getX() + "," + newPosition.getY() + "] , shiftLengthDir: " + shiftLengthDir + " , node: " + actualNode.getFullID());

        Stack<IActivityVertex> lastOutNodes;
        // The subclass shifts cells and returns a stack of vertices, which the loop below hands
        // one by one to moveAllToDirectionOrCreateHallway.
        directionShift.createSpace(
                                    newPosition,
                                    shiftLengthDir,
                                     ref gridObject,
                                     addEmptyHallways,
                                     out lastOutNodes
                                    );


        IActivityFactory af = ActivityFactory.getInstance();
        int i = 0;
        while (lastOutNodes.Count > 0)
        {
            IActivityVertex node = lastOutNodes.Pop();
            DebugInfo.warning("lastNodes["+i+"]: [" + node.getXPosition() + "," + node.getYPosition() + "]");
            // Each popped vertex is passed both as the vertex to move and as the start vertex,
            // with addHallway set, using one shared factory instance.
            directionShift.moveAllToDirectionOrCreateHallway(
                                                        newPosition.getX(), newPosition.getY(),
                                                        ref gridObject,
                                                        node,
                                                        true, af,node
                                                        );
            i++;
        }
    }

    /* A B S T A C T   M E T H O D S   */
    public abstract void placeToDirection(IActivityVertex node, IActivityVertex nextNode);

    /// <summary>
    /// These abstract members hold the direction-specific geometry; the static helpers above call
    /// placeToDirection, getOppositeDirection, getHallwayByDirection, placeNodesbyDescendant,
    /// getLengths, createSpace and moveAllToDirectionOrCreateHallway.
    /// </summary>
    public abstract IDirectionGB getOppositeDirection();

    public abstract List<IDirectionGB> getAllAvailableDirections(IActivityVertex actualNode);
    
    public abstract IhallwayGB getHallwayByDirection(IActivityVertex activityNode);

    public abstract void placeJoinPoint(IActivityVertex actualNode,
     List<IActivityVertex> acualDirectedIn,
      List<DirectionEnumGB?> directionsFromPredecessor,
      ref IGraph graph);

    protected abstract void placeNodesbyDescendant(IActivityVertex actualNode, 
                                                   List<IActivityVertex> byDescendant, 
                                                   ref List<IDirectionGB> allDirections, 
                                                   ILevelPRNG rnd);
    public abstract void placeToGrid(IActivityVertex actualNode, int x, int y, ref IGrid2D gridObject,
    bool addEmptyHallways, ref Stack<IActivityVertex> actualStack);

    public abstract bool moveAllToDirectionOrCreateHallway(
         int newPosX,
         int newPosY,
         ref IGrid2D gridObject,
         IActivityVertex downNode,
         bool addHallway,
         IActivityFactory activityFactory,
         IActivityVertex startNode);

    public abstract void getLengths(Vector2Int newPosition, out int shiftLengthDir, out int shiftLengthOppositeDir, ref IGrid2D gridObject);
    public abstract Vector2Int getShiftPosition(int x, int y);
    public abstract void createSpace(Vector2Int newPosition, int shiftLengthDir, ref IGrid2D gridObject, bool addEmptyHallways, out Stack<IActivityVertex> lastOutNodes);

    public abstract void setNodeHallways(IActivityVertex hallwayNode, IActivityVertex node1, IActivityVertex node2);

    public abstract void placeFinalJoinPoint(IActivityVertex joinPoint, ref IGrid2D gridObject);

    public abstract void placeEmptyNodesBetweenNodes(IActivityVertex startNode, IActivityVertex endNode, ref IGrid2D grid);

    public abstract void moveAllToDirection(IActivityVertex actualNode, ref IGrid2D gridObject);
}
