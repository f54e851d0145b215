/*
 * Models one straight hallway in a space-partitioned level as a centerline segment from startPoint
 * to endPoint, with the endpoints sorted along the axis the vertical flag selects. A constructor
 * or init fixes the geometry, the widths and the objects the hallway links. Crossing hallways are
 * registered later through the connect methods or addIntersectionHallway, and that list changes
 * the wall and interval results. getWalls turns the segment into wall pieces with gaps where
 * crossings meet it, getDoors and getUnlockDoors place end doors from the lock state set by
 * addLock, and getOthers walks links and crossings to gather reachable nodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// When vertical is true the segment runs along x and its walls lie above and below it in y; when
/// false it runs along y with walls to either side in x.
/// </summary>
public class StraightHallwayContainerSP : IHallwayDefinition, IHallwayContainerSP, IIntervalObject
{
    /// <summary>
    /// Kept as the lower end along the run axis, meaning the smaller x when vertical is true and
    /// the smaller y otherwise; every constructor and init swap the inputs to keep this order.
    /// </summary>
    private Vector2 startPoint;
    private Vector2 endPoint;
    private bool vertical;
    /// <summary>
    /// Holds the objects this hallway links; the parameterless and first point constructors leave
    /// it null, so getOthers, isDirectlyConnectedNode and print need a list set through the other
    /// constructors or init.
    /// </summary>
    private List<IIntervalObject> connectedObjects;
    /// <summary>
    /// Crossing hallways, created on first registration; the interval and wall methods treat null
    /// and empty alike.
    /// </summary>
    private List<IHallwayContainerSP> intersectionHallways;


    /// <summary>
    /// These defaults of 1 stay unless init or the six-argument constructor replaces them; getWalls
    /// and the connection-point methods read these fields rather than method arguments.
    /// </summary>
    private float wallWidth = 1;
    private float hallwayWidth = 1;
    /// <summary>
    /// Key ID locking each end: -1 means no lock, -2 means getUnlockDoors already produced a plain
    /// door for that end, and other values come from addLock.
    /// </summary>
    private int startLock = -1;
    private int endLock = -1;

    public StraightHallwayContainerSP()
	{
	}

    public StraightHallwayContainerSP(Vector2 startPoint, Vector2 endPoint, bool vertical)
    {
        // Example: vertical with (5,2) and (1,2) swaps them, so startPoint becomes (1,2).
        if (vertical)
        {
            if (startPoint.x > endPoint.x)
            {
                Vector2 temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
        }
        else
        {
            if(startPoint.y > endPoint.y)
            {
                Vector2 temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
        }
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.vertical = vertical;
        this.connectedObjects = null;
    }

    public StraightHallwayContainerSP(Vector2 startPoint, Vector2 endPoint, bool vertical, ISpacePartitioningNode left, ISpacePartitioningNode right)
    {
        if (vertical)
        {
            if (startPoint.x > endPoint.x)
            {
                Vector2 temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
        }
        else
        {
            if (startPoint.y > endPoint.y)
            {
                Vector2 temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
        }
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.vertical = vertical;
        // Stores exactly the two given nodes, left first.
        this.connectedObjects = new List<IIntervalObject>(2);
        connectedObjects.Add(left);
        connectedObjects.Add(right);
    }
    public StraightHallwayContainerSP(Vector2 startPoint, Vector2 endPoint, bool vertical, List<IIntervalObject> connectedObjects, float wallWidth, float hallwayWidth)
    {
        init(startPoint, endPoint, vertical, connectedObjects, wallWidth, hallwayWidth);
    }

    /// <summary>
    /// Public so a parameterless instance can be set up after creation; it repeats the
    /// constructors' endpoint ordering and keeps a reference to the given list rather than building
    /// a new one.
    /// </summary>
    public void init(Vector2 startPoint, Vector2 endPoint, bool vertical, List<IIntervalObject> connectedObjects, float wallWidth, float hallwayWidth)
    {
        if (vertical)
        {
            if (startPoint.x > endPoint.x)
            {
                Vector2 temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
        }
        else
        {
            if (startPoint.y > endPoint.y)
            {
                Vector2 temp = startPoint;
                startPoint = endPoint;
                endPoint = temp;
            }
        }
        this.startPoint = startPoint;
        this.endPoint = endPoint;
        this.vertical = vertical;
        this.connectedObjects = connectedObjects;
        this.hallwayWidth = hallwayWidth;
        this.wallWidth = wallWidth;
    }

    /// <summary>
    /// Extends the segment at both ends by one wall plus half a hallway, giving the full span the
    /// hallway occupies on the axis chosen by the argument, not the field. Example: vertical true,
    /// y from 0 to 10, wallWidth 1 and hallwayWidth 2 gives (-2, 12).
    /// </summary>
    public IIntervalSP getFullInterval(float wallWidth, float hallwayWidth, bool vertical)
    {
        if (vertical)
        {
            return new IntervalSP(startPoint.y - (wallWidth + hallwayWidth / 2), endPoint.y + (wallWidth + hallwayWidth / 2));
        }
        else
        {
            return new IntervalSP(startPoint.x - (wallWidth + hallwayWidth / 2), endPoint.x + (wallWidth + hallwayWidth / 2));
        }
    }

    /// <summary>
    /// Returns the span between the endpoints on the chosen axis, minus one hallwayWidth-wide gap
    /// per crossing on the requested side; wallWidth is not read. leftSide takes crossings whose
    /// start lies at or beyond this start on the other axis and cuts around their start point; the
    /// other side takes those strictly before and cuts around their end point.
    /// </summary>
    public IIntervalSP getWallIntervals(float wallWidth, float hallwayWidth, bool vertical, bool leftSide)
    {
        if(intersectionHallways != null && intersectionHallways.Count > 0)
        {
            IIntervalSP wallIntervals;
            if (vertical)
            {
                wallIntervals = new IntervalSP(startPoint.y, endPoint.y);
                DebugInfo.warning(wallIntervals.print());
                if (leftSide)
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().x >= getStartPoint().x)
                        {
                            // Example: a crossing at y 5 with hallwayWidth 2 removes (4, 6);
                            // removeInterval returns the result, so each step reassigns
                            // wallIntervals.
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getStartPoint().y - (hallwayWidth / 2), intersectionHallways[i].getStartPoint().y + (hallwayWidth / 2));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().x < getStartPoint().x)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getEndPoint().y - (hallwayWidth / 2), intersectionHallways[i].getEndPoint().y + (hallwayWidth / 2));
                        }
                    }
                }
            }
            else
            {
                wallIntervals = new IntervalSP(startPoint.x, endPoint.x);
                if (leftSide)
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().y >= getStartPoint().y)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getStartPoint().x - (hallwayWidth / 2), intersectionHallways[i].getStartPoint().x + (hallwayWidth / 2));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().y < getStartPoint().y)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getEndPoint().x - (hallwayWidth / 2), intersectionHallways[i].getEndPoint().x + (hallwayWidth / 2));
                        }
                    }
                }
            }
            return wallIntervals;
        }
        // Without crossings the whole span between the endpoints is a single run.
        if (vertical)
        {
            return new IntervalSP(startPoint.y, endPoint.y);
        }
        else
        {
            return new IntervalSP(startPoint.x, endPoint.x);
        }
    }

    /// <summary>
    /// Like getWallIntervals, but first trims one wall plus half a hallway off each end and widens
    /// each cut by wallWidth on both sides. Example: y from 0 to 10, wallWidth 1, hallwayWidth 2
    /// gives (2, 8); a crossing at y 5 then removes (3, 7), leaving (2, 3) and (7, 8).
    /// </summary>
    public IIntervalSP getIntervalWithoutErrorsBySide(float wallWidth, float hallwayWidth, bool vertical, bool leftSide)
    {
        //normalna prosta bez wplywu sciany 
        if (intersectionHallways == null || intersectionHallways.Count <= 0)
        {
            if (vertical)
            {
                return new IntervalSP(startPoint.y + (wallWidth + hallwayWidth / 2), endPoint.y - (wallWidth + hallwayWidth / 2), true);
            }
            else
            {
                return new IntervalSP(startPoint.x + (wallWidth + hallwayWidth / 2), endPoint.x - (wallWidth + hallwayWidth / 2), true);
            }
        }
        else
        {
            DebugInfo.warning(intersectionHallways[0].print());
            IIntervalSP wallIntervals;
            if (vertical)
            {
                wallIntervals = new IntervalSP(startPoint.y + (wallWidth + hallwayWidth / 2), endPoint.y - (wallWidth + hallwayWidth / 2), true);
                DebugInfo.warning(wallIntervals.print());
                if (leftSide)
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().x >= getStartPoint().x)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getStartPoint().y - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getStartPoint().y + (hallwayWidth / 2 + wallWidth));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().x < getStartPoint().x)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getEndPoint().y - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getEndPoint().y + (hallwayWidth / 2 + wallWidth));
                        }
                    }
                }
            }
            else
            {
                wallIntervals = new IntervalSP(startPoint.x + (wallWidth + hallwayWidth / 2), endPoint.x - (wallWidth + hallwayWidth / 2));
                if (leftSide)
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().y >= getStartPoint().y)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getStartPoint().x - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getStartPoint().x + (hallwayWidth / 2 + wallWidth));
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < intersectionHallways.Count; i++)
                    {
                        if (intersectionHallways[i].getStartPoint().y < getStartPoint().y)
                        {
                            wallIntervals = wallIntervals.removeInterval(intersectionHallways[i].getEndPoint().x - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getEndPoint().x + (hallwayWidth / 2 + wallWidth));
                        }
                    }
                }
            }
            return wallIntervals;
        }
    }

    /// <summary>
    /// Raw span between the endpoints on the given axis, ignoring widths and crossings.
    /// </summary>
    public IIntervalSP getInterval(bool vertical)
    {
        if (vertical)
        {
            return new IntervalSP(startPoint.y, endPoint.y);
        }
        else
        {
            return new IntervalSP(startPoint.x, endPoint.x);
        }
    }

    /// <summary>
    /// Depth-first walk that marks this hallway in visitedHallways before recursing, so cycles
    /// through crossing hallways stop; others is filled only by the linked objects' own getOthers,
    /// and both lists are shared across the whole walk.
    /// </summary>
    public void getOthers(ISpacePartitioningNode node, ref List<IHallwayContainerSP> visitedHallways, ref List<ISpacePartitioningNode> others)
    {
        if (visitedHallways.Contains(this))
        {
            return;
        }
        visitedHallways.Add(this);
        for(int i = 0; i < connectedObjects.Count; i++)
        {
            if(connectedObjects[i].GetType() == typeof(IHallwayContainerSP))
            {
                if (!visitedHallways.Contains((IHallwayContainerSP)connectedObjects[i]))
                {
                    connectedObjects[i].getOthers(node, ref visitedHallways, ref others);
                }
            }
            else
            {
                connectedObjects[i].getOthers(node, ref visitedHallways, ref others);
            }
        }
        if (intersectionHallways != null)
        {
            for (int i = 0; i < intersectionHallways.Count; i++)
            {
                if (!visitedHallways.Contains(intersectionHallways[i]))
                {
                    intersectionHallways[i].getOthers(node, ref visitedHallways, ref others);
                }
            }
        }
    }
    /// <summary>
    /// Compares by reference against connectedObjects only; crossing hallways do not count as
    /// direct links.
    /// </summary>
    public bool isDirectlyConnectedNode(ISpacePartitioningNode node)
    {
        for (int i = 0; i < connectedObjects.Count; i++)
        {
            if (connectedObjects[i] == node)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Starts each call with fresh empty lists, so earlier walks do not affect the result, whose
    /// order follows the traversal.
    /// </summary>
    public List<ISpacePartitioningNode> getOtherNodes(ISpacePartitioningNode node)
    {
        List<IHallwayContainerSP> hallways = new List<IHallwayContainerSP>();
        List<ISpacePartitioningNode> others = new List<ISpacePartitioningNode>();
        
        getOthers(node, ref hallways, ref others);
        return others;
    }
    /// <summary>
    /// Registers hallway as a crossing and returns its attach point: the centerline offset by half
    /// a hallway plus a wall, using this hallway's own widths. Example: verticallyDivided true,
    /// startPoint.x 10, hallwayWidth 2, wallWidth 1 gives (8, connectionPoint); otherwise y is
    /// startPoint.y plus 2.
    /// </summary>
    public Vector2 getConnectionPointRightSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway)
    {
        if (intersectionHallways == null)
        {
            intersectionHallways = new List<IHallwayContainerSP>(2);
        }
        intersectionHallways.Add(hallway);
        if (verticallyDivided)
        {
            return new Vector2(startPoint.x - (this.hallwayWidth / 2 + this.wallWidth), connectionPoint);
        }
        else
        {
            return new Vector2(connectionPoint, startPoint.y + (this.hallwayWidth / 2 + this.wallWidth));
        }
    }

    /// <summary>
    /// Mirror of the right-side method with the offset reversed, so the same numbers give (12,
    /// connectionPoint), or startPoint.y minus 2 in the other case.
    /// </summary>
    public Vector2 getConnectionPointLeftSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway)
    {
        if (intersectionHallways == null)
        {
            intersectionHallways = new List<IHallwayContainerSP>(2);
        }
        intersectionHallways.Add(hallway);
        if (verticallyDivided)
        {
            return new Vector2(startPoint.x + (this.hallwayWidth / 2 + this.wallWidth), connectionPoint);
        }
        else
        {
            return new Vector2(connectionPoint, startPoint.y - (this.hallwayWidth / 2 + this.wallWidth));
        }
    }

    public Vector2 getStartPoint()
    {
        return startPoint;
    }
    public Vector2 getEndPoint()
    {
        return endPoint;
    }

    /// <summary>
    /// Locks one end at random: a draw from rnd.getRandom(1.0f) above 0.5 sets startLock, anything
    /// else sets endLock, and a later call can overwrite a key already on that end.
    /// </summary>
    public void addLock(int keyID, ILevelPRNG rnd)
    {
        if(rnd.getRandom(1.0f) > 0.5f)
        {
            startLock = keyID;
        }
        else
        {
            endLock = keyID;
        }
    }

    /// <summary>
    /// Builds two parallel wall strips of thickness wallWidth, one on each side of the centerline
    /// starting half a hallway away, or several pieces per side when crossings split a strip; the
    /// upper strip is tagged Down and the lower one Up.
    /// </summary>
    public List<IWallDefinition> getWalls()
    {
        List<IWallDefinition> result = new List<IWallDefinition>();
        if (vertical)
        {
            if (intersectionHallways == null || intersectionHallways.Count <= 0)
            {
                // Example: start (0,5), end (10,5), hallwayWidth 2, wallWidth 1 gives a strip of
                // length 10 placed at y 6 and another at y 3.
                result.Add(new WallDefiniton(new Vector2(startPoint.x, startPoint.y + hallwayWidth / 2), endPoint.x - startPoint.x, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Down }, this));
                result.Add(new WallDefiniton(new Vector2(startPoint.x, startPoint.y - (hallwayWidth / 2 + wallWidth)), endPoint.x - startPoint.x, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Up }, this));
            }
            else
            {
                // Intervals are taken along x by passing the opposite flag; crossings starting
                // below this hallway cut the lower strip and the rest cut the upper one.
                IIntervalSP leftIntervals = getWallIntervals(this.wallWidth, this.hallwayWidth, !this.vertical, false);
                IIntervalSP rightIntervals = getWallIntervals(this.wallWidth, this.hallwayWidth, !this.vertical, true);
                List<IntervalSP> leftI = leftIntervals.getIntervals();
                List<IntervalSP> rightI = rightIntervals.getIntervals();
                DebugInfo.warning("leftIntervals.count: " + leftI.Count + ", rightIntervals.count: " + rightI.Count);
                
                for (int i = 0; i < leftI.Count; i++)
                {
                    result.Add(new WallDefiniton(new Vector2(leftI[i].getStart(), getStartPoint().y - (hallwayWidth / 2 + wallWidth)), leftI[i].getEnd() - leftI[i].getStart(), wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Up }, this));
                }
                for(int i = 0; i < rightI.Count; i++)
                {
                    result.Add(new WallDefiniton(new Vector2(rightI[i].getStart(), getStartPoint().y + hallwayWidth / 2), rightI[i].getEnd() - rightI[i].getStart(), wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Down }, this));
                }
            }
        }
        else
        {
            if (intersectionHallways == null || intersectionHallways.Count <= 0)
            {
                // Here the strips run along y with length endPoint.y - startPoint.y, one at x
                // minus a wall and half a hallway, the other at x plus half a hallway.
                result.Add(new WallDefiniton(new Vector2(startPoint.x - (wallWidth + hallwayWidth / 2), startPoint.y), wallWidth, endPoint.y - startPoint.y, new IWallDefinition.Side[] { IWallDefinition.Side.Right }, this));
                result.Add(new WallDefiniton(new Vector2(startPoint.x + hallwayWidth/2, startPoint.y), wallWidth, endPoint.y - startPoint.y, new IWallDefinition.Side[1], this));
            }
            else
            {
                IIntervalSP leftIntervals = getWallIntervals(this.wallWidth, this.hallwayWidth, !this.vertical, false);
                IIntervalSP rightIntervals = getWallIntervals(this.wallWidth, this.hallwayWidth, !this.vertical, true);
                List<IntervalSP> leftI = leftIntervals.getIntervals();
                List<IntervalSP> rightI = rightIntervals.getIntervals();
                DebugInfo.warning("leftIntervals.count: " + leftI.Count + ", rightIntervals.count: " + rightI.Count);
                for (int i = 0; i < leftI.Count; i++)
                {
                    result.Add(new WallDefiniton(new Vector2(getStartPoint().x - (hallwayWidth / 2 + wallWidth), leftI[i].getStart()), wallWidth, leftI[i].getEnd() - leftI[i].getStart(), new IWallDefinition.Side[] { IWallDefinition.Side.Right }, this));
                }
                for (int i = 0; i < rightI.Count; i++)
                {
                    result.Add(new WallDefiniton(new Vector2(getStartPoint().x + hallwayWidth / 2, rightI[i].getStart()), wallWidth, rightI[i].getEnd() - rightI[i].getStart(), new IWallDefinition.Side[1], this));
                }
            }
        }
        
        return result;
    }

    public bool isVerticallyDivided()
    {
        return vertical;
    }

    /// <summary>
    /// Returns an empty string unless debugging is on, which skips the string building and the
    /// linked objects' print calls.
    /// </summary>
    public string print()
    {
        if (!DebugInfo.isDebug())
        {
            return string.Empty;
        }
        string connectedObj = "\n connectedObjects: ";
        for (int i = 0; i < connectedObjects.Count; i++)
        {
            connectedObj += connectedObjects[i].print() + "\n";
        }
        return "StraightHallway: startPoint: [" + startPoint.x + "," + startPoint.y + "];[" + endPoint.x + "," + endPoint.y + "]; vertical: " + vertical + connectedObj;
    }

    /// <summary>
    /// Same lazy list setup as the connect methods, without computing a point; adding the same
    /// hallway twice is not checked.
    /// </summary>
    public void addIntersectionHallway(IHallwayContainerSP hallway)
    {
        if(intersectionHallways == null)
        {
            intersectionHallways = new List<IHallwayContainerSP>(2);
        }
        intersectionHallways.Add(hallway);
    }
    /// <summary>
    /// Keeps the list object; afterwards walls and intervals behave as if there were no crossings.
    /// </summary>
    public void clearIntersectionHallways()
    {
        if(intersectionHallways != null)
        {
            intersectionHallways.Clear();
        }
    }

    public int getStartLock()
    {
        return startLock;
    }

    public int getEndLock()
    {
        return endLock;
    }
    /// <summary>
    /// Adds a door for each end whose lock is above 0, carrying that key, so -1, -2 and 0 give no
    /// door. Each door spans hallwayWidth and sits one wallWidth beyond its end, rotated -90 when
    /// vertical and 0 otherwise.
    /// </summary>
    public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth)
    {
        List<IDoorDefinition> result = new List<IDoorDefinition>();
        Vector2 position;
        int keyID = startLock;
        if(vertical)
        {
            if (keyID > 0)
            {
                position = new Vector2(startPoint.x - wallWidth, startPoint.y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90, keyID));
            }
            keyID = endLock;
            if (endLock > 0)
            {
                position = new Vector2(endPoint.x + wallWidth, endPoint.y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90, keyID));
            }
        }
        else
        {
            if (keyID > 0)
            {
                position = new Vector2(startPoint.x - hallwayWidth / 2, startPoint.y - wallWidth);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0, keyID));
            }
            keyID = endLock;
            if (endLock > 0)
            {
                position = new Vector2(endPoint.x - hallwayWidth / 2, endPoint.y + wallWidth);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0, keyID));
            }
        }
        return result;
    }
    /// <summary>
    /// Places keyless doors at ends still marked -1, then sets them to -2 so later calls skip them.
    /// Returns null only when both ends hold keys of 0 or more. Example: startLock 3 and endLock -1
    /// gives one door at the end; a second call returns an empty list.
    /// </summary>
    public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth)
    {
        if(startLock > -1 && endLock > -1)
        {
            return null;
        }
        List<IDoorDefinition> result = new List<IDoorDefinition>();
        Vector2 position;
        int keyID = startLock;    
        if (vertical)
        {
            if (keyID == -1)
            {
                position = new Vector2(startPoint.x - wallWidth, startPoint.y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90));
                startLock = -2;
            }
            keyID = endLock;
            if (keyID == -1)
            {
                position = new Vector2(endPoint.x + wallWidth, endPoint.y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90));
                endLock = -2;
            }
        }
        else
        {
            if (keyID == -1)
            {
                position = new Vector2(startPoint.x - hallwayWidth / 2, startPoint.y - wallWidth);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0));
                startLock = -2;
            }
            keyID = endLock;
            if (keyID == -1)
            {
                position = new Vector2(endPoint.x - hallwayWidth / 2, endPoint.y + wallWidth);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0));
                endLock = -2;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns null rather than an empty sequence.
    /// </summary>
    public IEnumerable<IHallwayDefinition> getSHallwayDefinitions()
    {
        return null;
    }

    public Vector2 getStartPosition()
    {
        return getStartPoint();
    }

    public Vector2 getEndPosition()
    {
        return getEndPoint();
    }

    /// <summary>
    /// Returns the opposite of the stored flag, while isVerticallyDivided returns it unchanged.
    /// </summary>
    public bool isVertical()
    {
        return !vertical;
    }

    /// <summary>
    /// Accepts every position on both sides.
    /// </summary>
    public bool canPlaceTorch(float position, bool isleftSide)
    {
        return true;
    }
}
