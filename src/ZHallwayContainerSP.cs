/*
 * Models a Z-shaped hallway between two space-partitioning nodes as three straight segments: a
 * first leg, a crossbar and a second leg. The constructor sorts the two endpoints, splits them at
 * their midpoint into the segments, and the geometry methods then read coordinates from the
 * segments' endpoints. Other hallways that join this one are recorded through the connect methods
 * or addIntersectionHallway. Once any are recorded, getWalls, getWallIntervals and
 * getIntervalWithoutErrorsBySide switch from whole-leg geometry to intervals with gaps cut where
 * those hallways meet. Lock values at each end feed getDoors and getUnlockDoors, and getOthers
 * walks connected nodes and joined hallways.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZHallwayContainerSP : IHallwayDefinition, IHallwayContainerSP, IIntervalObject {

    /// <summary>
    /// Holds three segments after construction: index 0 is the first leg, 1 the crossbar and 2 the
    /// second leg. The code indexes 0, 1 and 2 directly, so the count must stay three.
    /// </summary>
    private List<StraightHallwayContainerSP> sHallways;
    /// <summary>
    /// True lays both legs along x with the crossbar along y at the middle x; false lays the legs
    /// along y with the crossbar along x at the middle y. Example: start (0,0), end (10,6) and true
    /// give (0,0)-(5,0), (5,0)-(5,6), (5,6)-(10,6).
    /// </summary>
    private bool vertical;
    /// <summary>
    /// Holds the two nodes passed to the constructor; isDirectlyConnectedNode looks only here, and
    /// getOthers looks here and in intersectionHallways.
    /// </summary>
    private List<IIntervalObject> connectedObjects;
    /// <summary>
    /// Null until the first hallway is added. getWalls, getWallIntervals and
    /// getIntervalWithoutErrorsBySide treat null and empty alike and fall back to whole-leg
    /// geometry. Duplicates are not filtered.
    /// </summary>
    private List<IHallwayContainerSP> intersectionHallways;
    /// <summary>
    /// -1 means no lock at this end. addLock stores a key ID, getDoors emits a door only for values
    /// above zero, and getUnlockDoors turns -1 into -2 once it has produced that end's door.
    /// </summary>
    private int startLock = -1;
    private int endLock = -1;

    /// <summary>
    /// Used for connection points and wall building. Several public methods take their own width
    /// arguments, which shadow these fields inside those methods.
    /// </summary>
    private float wallWidth;
    private float hallwayWidth;

    /// <summary>
    /// left and right are stored as the two connected objects.
    /// </summary>
    public ZHallwayContainerSP(Vector2 startPoint, Vector2 endPoint, bool vertical, ISpacePartitioningNode left, ISpacePartitioningNode right, float wallWidth, float hallwayWidth) {
        // The widths must be assigned before setUpSHallways, because the segment factory is built
        // from them.
        this.vertical = vertical;
        connectedObjects = new List<IIntervalObject>(2);
        connectedObjects.Add(left);
        connectedObjects.Add(right);
        this.hallwayWidth = hallwayWidth;
        this.wallWidth = wallWidth;
        setUpSHallways(startPoint, endPoint);
    }

    /// <summary>
    /// Swaps the endpoints so the coordinate along which the legs run increases from start to end:
    /// x when vertical, y otherwise. The other coordinate keeps whatever order it had, so the
    /// crossbar may run toward smaller values.
    /// </summary>
    private void setUpSHallways(Vector2 startPoint, Vector2 endPoint) {
        if (vertical) {
            if (startPoint.x > endPoint.x) {
                Vector2 tmp = startPoint;
                startPoint = endPoint;
                endPoint = tmp;
            }
        } else {
            if (startPoint.y > endPoint.y) {
                Vector2 tmp = startPoint;
                startPoint = endPoint;
                endPoint = tmp;
            }
        }


        IHallwayFactorySP factory = new HallwayFactorySP(wallWidth, hallwayWidth);
        sHallways = new List<StraightHallwayContainerSP>(3);
        if (vertical) {
            // Splitting at the middle x gives both legs equal length. For example, start x 0 and
            // end x 10 put the crossbar at x 5, with legs of length 5.
            float x = (startPoint.x + endPoint.x) / 2;
            sHallways.Add(factory.createStraightHallway(startPoint, new Vector2(x, startPoint.y), true));
            sHallways.Add(factory.createStraightHallway(new Vector2(x, startPoint.y), new Vector2(x, endPoint.y), false));
            sHallways.Add(factory.createStraightHallway(new Vector2(x, endPoint.y), endPoint, true));
        } else {
            // Same split on y: start y 2 and end y 8 put the crossbar at y 5, with both legs 3
            // long.
            float y = (startPoint.y + endPoint.y) / 2;
            sHallways.Add(factory.createStraightHallway(startPoint, new Vector2(startPoint.x, y), false));
            sHallways.Add(factory.createStraightHallway(new Vector2(startPoint.x, y), new Vector2(endPoint.x, y), true));
            sHallways.Add(factory.createStraightHallway(new Vector2(endPoint.x, y), endPoint, false));
        }
    }

    /// <summary>
    /// The parameter shadows the field: true returns the y span from the first leg's start to the
    /// second leg's end, and false returns the x span. On the axis that was not sorted, the start
    /// may exceed the end.
    /// </summary>
    public IIntervalSP getInterval(bool vertical) {
        if (vertical) {
            return new IntervalSP(sHallways[0].getStartPoint().y, sHallways[2].getEndPoint().y);
        } else {
            return new IntervalSP(sHallways[0].getStartPoint().x, sHallways[2].getEndPoint().x);
        }
    }

    /// <summary>
    /// Pads the span by wallWidth + hallwayWidth/2 on each side so it covers the walls. With
    /// wallWidth 1 and hallwayWidth 4, an x span of 0..10 becomes -3..13.
    /// </summary>
    public IIntervalSP getFullInterval(float wallWidth, float hallwayWidth, bool vertical) {
        if (vertical) {
            return new IntervalSP(sHallways[0].getStartPoint().y - (wallWidth + hallwayWidth / 2), sHallways[2].getEndPoint().y + (wallWidth + hallwayWidth / 2));
        } else {
            return new IntervalSP(sHallways[0].getStartPoint().x - (wallWidth + hallwayWidth / 2), sHallways[2].getEndPoint().x + (wallWidth + hallwayWidth / 2));
        }
    }

    /// <summary>
    /// Returns the stretches along the chosen axis where a wall may stand. With no joined hallways,
    /// it is just the two legs' spans combined into one complex interval. Otherwise it starts from
    /// the full start-to-end span, cuts a gap one hallwayWidth wide around the crossbar's start
    /// coordinate, then cuts a gap around each joined hallway on the requested side.
    /// </summary>
    public IIntervalSP getWallIntervals(float wallWidth, float hallwayWidth, bool vertical, bool leftSide) {
        if (intersectionHallways == null || intersectionHallways.Count <= 0) {
            List<IntervalSP> legIntervals = new List<IntervalSP>(2);
            if (vertical) {
                legIntervals.Add(new IntervalSP(sHallways[0].getStartPoint().y, sHallways[0].getEndPoint().y));
                legIntervals.Add(new IntervalSP(sHallways[2].getStartPoint().y, sHallways[2].getEndPoint().y));
            } else {
                legIntervals.Add(new IntervalSP(sHallways[0].getStartPoint().x, sHallways[0].getEndPoint().x));
                legIntervals.Add(new IntervalSP(sHallways[2].getStartPoint().x, sHallways[2].getEndPoint().x));
            }
            ComplexIntervalSP result = new ComplexIntervalSP(legIntervals);
            return result;
        }
        

        // Reaching this point requires at least one joined hallway, so index 0 exists.
        DebugInfo.warning(intersectionHallways[0].print());
        IIntervalSP interval;
        if (vertical) {
            interval = new IntervalSP(getStartPoint().y, getEndPoint().y);
            // Example: with the crossbar starting at y 5 and hallwayWidth 4, this removes 3..7
            // from the span.
            interval = interval.removeInterval(sHallways[1].getStartPoint().y - hallwayWidth / 2, sHallways[1].getStartPoint().y + hallwayWidth / 2);
            DebugInfo.warning(interval.print());

            for (int i = 0; i < intersectionHallways.Count; i++) {
                // A joined hallway whose start x is at or beyond this Z's start x is cut only from
                // the left side, at its start y. Any other joined hallway is cut only from the
                // right side, at its end y.
                if (intersectionHallways[i].getStartPoint().x >= getStartPoint().x) {
                    if (leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getStartPoint().y - hallwayWidth / 2, intersectionHallways[i].getStartPoint().y + hallwayWidth / 2);
                    }
                } else {
                    if (!leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getEndPoint().y - hallwayWidth / 2, intersectionHallways[i].getEndPoint().y + hallwayWidth / 2);
                    }
                }
            }
        } else {
            // Mirrors the vertical case with x and y swapped; here joined hallways are sorted by
            // their start y.
            interval = new IntervalSP(getStartPoint().x, getEndPoint().x);
            interval = interval.removeInterval(sHallways[1].getStartPoint().x - hallwayWidth / 2, sHallways[1].getStartPoint().x + hallwayWidth / 2);

            for (int i = 0; i < intersectionHallways.Count; i++) {
                if (intersectionHallways[i].getStartPoint().y >= getStartPoint().y) {
                    if (leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getStartPoint().x - hallwayWidth / 2, intersectionHallways[i].getStartPoint().x + hallwayWidth / 2);
                    }
                } else {
                    if (!leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getEndPoint().x - hallwayWidth / 2, intersectionHallways[i].getEndPoint().x + hallwayWidth / 2);
                    }
                }
            }
        }
        return interval;
    }

    /// <summary>
    /// Works like getWallIntervals but keeps clear of walls, using a margin pad = wallWidth +
    /// hallwayWidth/2. The outer ends shrink by one pad, and the cuts near the crossbar and around
    /// joined hallways are wider. Every IntervalSP built here gets true as its third argument.
    /// </summary>
    public IIntervalSP getIntervalWithoutErrorsBySide(float wallWidth, float hallwayWidth, bool vertical, bool leftSide) {
        // print() is evaluated before the call and returns an empty string when debug is off.
        DebugInfo.error("getIntervalWithoutErrorsBySide: " + print());
        if (intersectionHallways == null || intersectionHallways.Count <= 0) {
            List<IntervalSP> legIntervals = new List<IntervalSP>(2);
            if (vertical) {
                // Each leg loses one pad at its outer end and two pads at the end touching the
                // crossbar. Example: with pad 3, a first leg of 0..20 gives 3..14, and a second
                // leg of 20..40 gives 26..37.
                legIntervals.Add(new IntervalSP(sHallways[0].getStartPoint().y + (wallWidth + hallwayWidth / 2), sHallways[0].getEndPoint().y - 2 * (wallWidth + hallwayWidth / 2), true));
                legIntervals.Add(new IntervalSP(sHallways[2].getStartPoint().y + 2 * (wallWidth + hallwayWidth / 2), sHallways[2].getEndPoint().y - (wallWidth + hallwayWidth / 2), true));
            } else {
                legIntervals.Add(new IntervalSP(sHallways[0].getStartPoint().x + (wallWidth + hallwayWidth / 2), sHallways[0].getEndPoint().x - 2 * (wallWidth + hallwayWidth / 2), true));
                legIntervals.Add(new IntervalSP(sHallways[2].getStartPoint().x + 2 * (wallWidth + hallwayWidth / 2), sHallways[2].getEndPoint().x - (wallWidth + hallwayWidth / 2), true));
            }
            ComplexIntervalSP result = new ComplexIntervalSP(legIntervals);
            return result;
        }


        DebugInfo.warning(intersectionHallways[0].print());
        IIntervalSP interval;
        if (vertical) {
            interval = new IntervalSP(getStartPoint().y + (wallWidth + hallwayWidth / 2), getEndPoint().y - (wallWidth + hallwayWidth / 2), true);
            // The crossbar gap reaches two pads each way: with pad 3 and the crossbar at 5, it
            // removes -1..11.
            interval = interval.removeInterval(sHallways[1].getStartPoint().y - 2 * (hallwayWidth / 2 + wallWidth), sHallways[1].getStartPoint().y + 2 * (hallwayWidth / 2 + wallWidth));
            DebugInfo.warning("boomshakala: " + interval.print());

            for (int i = 0; i < intersectionHallways.Count; i++) {
                if (intersectionHallways[i].getStartPoint().x >= getStartPoint().x) {
                    if (leftSide) {
                        // Each joined hallway cuts one pad each way, using the same side rule as
                        // getWallIntervals.
                        interval = interval.removeInterval(intersectionHallways[i].getStartPoint().y - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getStartPoint().y + (hallwayWidth / 2 + wallWidth));
                    }
                } else {
                    if (!leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getEndPoint().y - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getEndPoint().y + (hallwayWidth / 2 + wallWidth));
                    }
                }
            }
        } else {
            // Mirrors the vertical case with axes swapped; joined hallways are compared by their
            // start y.
            interval = new IntervalSP(getStartPoint().x + (wallWidth + hallwayWidth / 2), getEndPoint().x - (wallWidth + hallwayWidth / 2), true);
            interval = interval.removeInterval(sHallways[1].getStartPoint().x - 2 * (hallwayWidth / 2 + wallWidth), sHallways[1].getStartPoint().x + 2 * (hallwayWidth / 2 + wallWidth));
            DebugInfo.warning("boomshakala: " + interval.print());

            for (int i = 0; i < intersectionHallways.Count; i++) {
                if (intersectionHallways[i].getStartPoint().y >= getStartPoint().y) {
                    if (leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getStartPoint().x - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getStartPoint().x + (hallwayWidth / 2 + wallWidth));
                    }
                } else {
                    if (!leftSide) {
                        interval = interval.removeInterval(intersectionHallways[i].getEndPoint().x - (hallwayWidth / 2 + wallWidth), intersectionHallways[i].getEndPoint().x + (hallwayWidth / 2 + wallWidth));
                    }
                }
            }
        }
        return interval;
    }

    /// <summary>
    /// Compares references against the two stored nodes only; hallways in intersectionHallways
    /// never count as directly connected.
    /// </summary>
    public bool isDirectlyConnectedNode(ISpacePartitioningNode node) {
        for (int i = 0; i < connectedObjects.Count; i ++) {
            if (connectedObjects[i] == node) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Depth-first walk over this hallway's neighbours. Adding this hallway to visitedHallways
    /// before recursing stops endless loops between hallways that reach each other. The node
    /// argument is passed along unchanged; what ends up in others is decided by the neighbours' own
    /// getOthers.
    /// </summary>
    public void getOthers(ISpacePartitioningNode node, ref List<IHallwayContainerSP> visitedHallways, ref List<ISpacePartitioningNode> others) {
        if (visitedHallways.Contains(this)) {
            return;
        }
        visitedHallways.Add(this);
        for (int i = 0; i < connectedObjects.Count; i++) {
            if (connectedObjects[i].GetType() == typeof(IHallwayContainerSP)) {
                if (!visitedHallways.Contains((IHallwayContainerSP)connectedObjects[i])) {
                    connectedObjects[i].getOthers(node, ref visitedHallways, ref others);
                }
            } else {
                connectedObjects[i].getOthers(node, ref visitedHallways, ref others);
            }
        }

        // Joined hallways are walked too, skipping any already visited. The null check covers a Z
        // that was never joined.
        if (intersectionHallways != null) {
            for (int i = 0; i < intersectionHallways.Count; i++) {
                if (!visitedHallways.Contains(intersectionHallways[i])) {
                    intersectionHallways[i].getOthers(node, ref visitedHallways, ref others);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for the walk: fresh lists mean each call starts with nothing visited and an
    /// empty result.
    /// </summary>
    public List<ISpacePartitioningNode> getOtherNodes(ISpacePartitioningNode node) {
        List<IHallwayContainerSP> visitedHallways = new List<IHallwayContainerSP>();
        List<ISpacePartitioningNode> result = new List<ISpacePartitioningNode>();
        getOthers(node, ref visitedHallways, ref result);
        return result;
    }

    /// <summary>
    /// Records hallway as joined, with no duplicate check, and returns where it meets this Z on the
    /// right side. connectionPoint is a y value when verticallyDivided is true, and is compared
    /// with the crossbar's start y to pick a leg. Example: pad 3, crossbar start y 5, first leg
    /// start x 0, second leg end x 20. A connectionPoint of 8 gives (17, 8), and 2 gives (-3, 2).
    /// </summary>
    public Vector2 getConnectionPointRightSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway) {
        if (intersectionHallways == null) {
            intersectionHallways = new List<IHallwayContainerSP>(2);
        }
        intersectionHallways.Add(hallway);

        float middle;
        if (verticallyDivided) {
            middle = sHallways[1].getStartPoint().y;
            if (connectionPoint > middle) {
                return new Vector2(sHallways[2].getEndPoint().x - (hallwayWidth / 2 + wallWidth), connectionPoint);
            } else {
                return new Vector2(sHallways[0].getStartPoint().x - (hallwayWidth / 2 + wallWidth), connectionPoint);
            }
        } else {
            // Horizontal case: connectionPoint is an x value compared with the crossbar's start x,
            // and the point sits one pad above the chosen leg's end y.
            middle = sHallways[1].getStartPoint().x;
            if (connectionPoint > middle) {
                return new Vector2(connectionPoint, sHallways[2].getEndPoint().y + (hallwayWidth / 2 + wallWidth));
            } else {
                return new Vector2(connectionPoint, sHallways[0].getEndPoint().y + (hallwayWidth / 2 + wallWidth));
            }
        }
    }

    /// <summary>
    /// Mirror of the right-side variant: the pad is added to x instead of subtracted, and
    /// subtracted from y instead of added. With the same numbers as the right side, a
    /// connectionPoint of 8 gives (23, 8) and 2 gives (3, 2).
    /// </summary>
    public Vector2 getConnectionPointLeftSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway) {
        if (intersectionHallways == null) {
            intersectionHallways = new List<IHallwayContainerSP>(2);
        }
        intersectionHallways.Add(hallway);

        float middle;
        if (verticallyDivided) {
            middle = sHallways[1].getStartPoint().y;
            if (connectionPoint > middle) {
                return new Vector2(sHallways[2].getEndPoint().x + (hallwayWidth / 2 + wallWidth), connectionPoint);
            } else {
                return new Vector2(sHallways[0].getStartPoint().x + (hallwayWidth / 2 + wallWidth), connectionPoint);
            }
        } else {
            middle = sHallways[1].getStartPoint().x;
            if (connectionPoint > middle) {
                return new Vector2(connectionPoint, sHallways[2].getEndPoint().y - (hallwayWidth / 2 + wallWidth));
            } else {
                return new Vector2(connectionPoint, sHallways[0].getEndPoint().y - (hallwayWidth / 2 + wallWidth));
            }
        }
    }

    /// <summary>
    /// Because the constructor sorted the endpoints, this is the end with the smaller coordinate
    /// along the legs' axis.
    /// </summary>
    public Vector2 getStartPoint() {
        return sHallways[0].getStartPoint();
    }
    public Vector2 getEndPoint() {
        return sHallways[2].getEndPoint();
    }

    /// <summary>
    /// Picks one end by comparing a random value with 0.5. A later call may overwrite that end's
    /// key, and a lock already set on the other end stays.
    /// </summary>
    public void addLock(int keyID, ILevelPRNG rnd) {
        if (rnd.getRandom(1f) > 0.5f) {
            startLock = keyID;
        } else {
            endLock = keyID;
        }
    }

    /// <summary>
    /// Turns each interval of one leg into one wall along that leg. startShift moves the first
    /// wall's start back and lengthens it to match; endShift lengthens only the last wall. With a
    /// single interval both shifts apply: interval 2..8 with startShift 2 and endShift -2 gives a
    /// wall starting at 0, length 6. An empty list adds nothing.
    /// </summary>
    private void fillEmptySpacesAndCreateWalls(List<IntervalSP> intervals, float startShift, float endShift, ref List<IWallDefinition> walls, int indexOfHallway, bool isLeftHallway) {
        if (vertical) {
            float offsetToRemove = 0;
            float startShiftOffset = startShift;
            //walls vertical
            for (int i = 0; i < intervals.Count; i++) {
                if (i >= intervals.Count - 1) {
                    offsetToRemove = endShift;
                }
                if (i == 1) {
                    startShiftOffset = 0;
                }
                // isLeftHallway places the wall at the leg's y minus pad, facing Up; otherwise the
                // wall is placed at y + hallwayWidth/2, facing Down. Its thickness is wallWidth
                // either way.
                if (isLeftHallway) {
                    walls.Add(new WallDefiniton(new Vector2(intervals[i].getStart() - startShiftOffset, sHallways[indexOfHallway].getStartPoint().y - (hallwayWidth / 2 + wallWidth)), intervals[i].getEnd() - intervals[i].getStart() + startShiftOffset + offsetToRemove, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Up }, sHallways[indexOfHallway]));
                } else {
                    walls.Add(new WallDefiniton(new Vector2(intervals[i].getStart() - startShiftOffset, sHallways[indexOfHallway].getStartPoint().y + hallwayWidth / 2), intervals[i].getEnd() - intervals[i].getStart() + startShiftOffset + offsetToRemove, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Down }, sHallways[indexOfHallway]));
                }
            }
        } else {
            float offsetToRemove = 0;
            float startShiftOffset = startShift;
            //walls horizontal
            for (int i = 0; i < intervals.Count; i++) {
                if (i >= intervals.Count - 1) {
                    offsetToRemove = endShift;
                }
                if (i == 1) {
                    startShiftOffset = 0;
                }
                // Vertical strips: the left one sits at x minus pad and faces Right. The other
                // starts at x + hallwayWidth/2 and gets a one-element Side array holding the
                // enum's default value.
                if (isLeftHallway) {
                    walls.Add(new WallDefiniton(new Vector2(sHallways[indexOfHallway].getStartPoint().x - (hallwayWidth / 2 + wallWidth), intervals[i].getStart() - startShiftOffset), wallWidth, intervals[i].getEnd() - intervals[i].getStart() + startShiftOffset + offsetToRemove, new IWallDefinition.Side[] { IWallDefinition.Side.Right }, sHallways[indexOfHallway]));
                } else {
                    walls.Add(new WallDefiniton(new Vector2(sHallways[indexOfHallway].getStartPoint().x + hallwayWidth / 2, intervals[i].getStart() - startShiftOffset), wallWidth, intervals[i].getEnd() - intervals[i].getStart() + startShiftOffset + offsetToRemove, new IWallDefinition.Side[1], sHallways[indexOfHallway]));
                }
            }
        }
    }

    /// <summary>
    /// Builds every wall piece. With joined hallways, the leg walls come from the legs' gapped
    /// intervals and the two crossbar walls are shifted outward. Without joined hallways, each
    /// segment gets two full walls whose lengths and positions are trimmed so the corners meet.
    /// Branching on which leg has the larger start coordinate separates a Z that steps down from
    /// one that steps up.
    /// </summary>
    public List<IWallDefinition> getWalls() {
        if (intersectionHallways != null && intersectionHallways.Count > 0) {
            List<IWallDefinition> result = new List<IWallDefinition>();
            // The crossbar walls are built first, adjusted below, and appended after the leg
            // walls.
            List<IWallDefinition> middleChangesWalls = getWallsByCollisionPoints(1);

            IIntervalSP  left1Upper, left1Bottom, left2Upper, left2Bottom;
            if (vertical) {
                // Hands each joined hallway to the leg on its side of the crossbar: a start x
                // beyond the crossbar's x goes to the second leg, any other to the first. Each leg
                // then computes its own wall intervals with those gaps.
                for (int i = 0; i < intersectionHallways.Count; i++) {
                    if (intersectionHallways[i].getStartPoint().x > sHallways[1].getStartPoint().x) {
                        sHallways[2].addIntersectionHallway(intersectionHallways[i]);
                    } else {
                        sHallways[0].addIntersectionHallway(intersectionHallways[i]);
                    }
                }
                left1Upper = sHallways[0].getWallIntervals(wallWidth, hallwayWidth, !vertical, false);
                left1Bottom = sHallways[0].getWallIntervals(wallWidth, hallwayWidth, !vertical, true);
                left2Upper = sHallways[2].getWallIntervals(wallWidth, hallwayWidth, !vertical, false);
                left2Bottom = sHallways[2].getWallIntervals(wallWidth, hallwayWidth, !vertical, true);
                // Clearing right after use keeps a later getWalls call from adding the same
                // hallways to the legs a second time.
                sHallways[0].clearIntersectionHallways();
                sHallways[2].clearIntersectionHallways();

                float shiftForward, shiftBack, shiftForwardWithOffset, shiftBackWithOffset, shiftForwardEndOffset, shiftBackEndOffset;
                // Shifts depend on whether the first leg starts at a higher y than the second.
                // Only the first leg's end shifts and the second leg's start shifts are non-zero,
                // each ±hallwayWidth/2. The crossbar walls move in opposite y directions by
                // hallwayWidth/2 + wallWidth.
                if (sHallways[0].getStartPoint().y > sHallways[2].getStartPoint().y) {
                    shiftForward = 0;
                    shiftBack = 0;
                    shiftForwardWithOffset = hallwayWidth / 2;
                    shiftBackWithOffset = -hallwayWidth / 2;
                    shiftForwardEndOffset = -hallwayWidth / 2;
                    shiftBackEndOffset = hallwayWidth / 2;

                    middleChangesWalls[0].setPosition(new Vector2(middleChangesWalls[0].getPosition().x, middleChangesWalls[0].getPosition().y - hallwayWidth / 2 - wallWidth));
                    middleChangesWalls[1].setPosition(new Vector2(middleChangesWalls[1].getPosition().x, middleChangesWalls[1].getPosition().y + hallwayWidth / 2 + wallWidth));
                } else {

                    shiftForward = 0;
                    shiftBack = 0;
                    shiftForwardWithOffset = -hallwayWidth / 2;
                    shiftBackWithOffset = hallwayWidth / 2;
                    shiftForwardEndOffset = hallwayWidth / 2;
                    shiftBackEndOffset = -hallwayWidth / 2;

                    middleChangesWalls[0].setPosition(new Vector2(middleChangesWalls[0].getPosition().x, middleChangesWalls[0].getPosition().y + hallwayWidth / 2 + wallWidth));
                    middleChangesWalls[1].setPosition(new Vector2(middleChangesWalls[1].getPosition().x, middleChangesWalls[1].getPosition().y - hallwayWidth / 2 - wallWidth));
                }

                // The second leg's walls keep their far ends unchanged.
                float leftBackwardEndOffset = 0;
                float rightBackwardEndOffset = 0;

                // Index 0 or 2 picks the leg whose start point places the walls. Each leg gets a
                // true call, which places the wall at lower y, and a false call.
                fillEmptySpacesAndCreateWalls(left1Upper.getIntervals(), shiftForward, shiftForwardEndOffset, ref result, 0, true);
                fillEmptySpacesAndCreateWalls(left1Bottom.getIntervals(), shiftBack, shiftBackEndOffset, ref result, 0, false);
                fillEmptySpacesAndCreateWalls(left2Upper.getIntervals(), shiftForwardWithOffset, leftBackwardEndOffset, ref result, 2, true);
                fillEmptySpacesAndCreateWalls(left2Bottom.getIntervals(), shiftBackWithOffset, rightBackwardEndOffset, ref result, 2, false);

            } else {
                // Same flow with the axes swapped: joined hallways are split by start y, and
                // shifts are chosen by which leg has the larger start x.
                for (int i = 0; i < intersectionHallways.Count; i++) {
                    if (intersectionHallways[i].getStartPoint().y > sHallways[1].getStartPoint().y) {
                        sHallways[2].addIntersectionHallway(intersectionHallways[i]);
                    } else {
                        sHallways[0].addIntersectionHallway(intersectionHallways[i]);
                    }
                }
                left1Upper = sHallways[0].getWallIntervals(wallWidth, hallwayWidth, !vertical, false);
                left1Bottom = sHallways[0].getWallIntervals(wallWidth, hallwayWidth, !vertical, true);
                left2Upper = sHallways[2].getWallIntervals(wallWidth, hallwayWidth, !vertical, false);
                left2Bottom = sHallways[2].getWallIntervals(wallWidth, hallwayWidth, !vertical, true);
                sHallways[0].clearIntersectionHallways();
                sHallways[2].clearIntersectionHallways();

                float shiftForward, shiftBack, shiftForwardWithOffset, shiftBackWithOffset, shiftForwardEndOffset, shiftBackEndOffset;
                if (sHallways[0].getStartPoint().x > sHallways[2].getStartPoint().x) {
                    shiftForward = 0;
                    shiftBack = 0;
                    shiftForwardWithOffset = hallwayWidth / 2;
                    shiftBackWithOffset = -hallwayWidth / 2;
                    shiftForwardEndOffset = -hallwayWidth / 2;
                    shiftBackEndOffset = hallwayWidth / 2;

                    middleChangesWalls[0].setPosition(new Vector2(middleChangesWalls[0].getPosition().x + hallwayWidth / 2 + wallWidth, middleChangesWalls[0].getPosition().y));
                    middleChangesWalls[1].setPosition(new Vector2(middleChangesWalls[1].getPosition().x - hallwayWidth / 2 - wallWidth, middleChangesWalls[1].getPosition().y));
                } else {
                    shiftForward = 0;
                    shiftBack = 0;
                    shiftForwardWithOffset = -hallwayWidth / 2;
                    shiftBackWithOffset = hallwayWidth / 2;
                    shiftForwardEndOffset = hallwayWidth / 2;
                    shiftBackEndOffset = -hallwayWidth / 2;

                    middleChangesWalls[0].setPosition(new Vector2(middleChangesWalls[0].getPosition().x - hallwayWidth / 2 - wallWidth, middleChangesWalls[0].getPosition().y));
                    middleChangesWalls[1].setPosition(new Vector2(middleChangesWalls[1].getPosition().x + hallwayWidth / 2 + wallWidth, middleChangesWalls[1].getPosition().y));
                }


                float leftBackwardEndOffset = 0;
                float rightBackwardEndOffset = 0;

                fillEmptySpacesAndCreateWalls(left1Upper.getIntervals(), shiftForward, shiftForwardEndOffset, ref result, 0, true);
                fillEmptySpacesAndCreateWalls(left1Bottom.getIntervals(), shiftBack, shiftBackEndOffset, ref result, 0, false);
                fillEmptySpacesAndCreateWalls(left2Upper.getIntervals(), shiftForwardWithOffset, leftBackwardEndOffset, ref result, 2, true);
                fillEmptySpacesAndCreateWalls(left2Bottom.getIntervals(), shiftBackWithOffset, rightBackwardEndOffset, ref result, 2, false);
            }
            // Leg walls come first in the result, crossbar walls last.
            result.AddRange(middleChangesWalls);


            return result;
        }

        // No joined hallways: each segment yields two walls, in the order
        // getWallsByCollisionPoints creates them, and those indices are adjusted below.
        List<IWallDefinition> first = getWallsByCollisionPoints(0);
        List<IWallDefinition> third = getWallsByCollisionPoints(2);
        List<IWallDefinition> middle = getWallsByCollisionPoints(1);

        if (vertical) {
            // Example with the first leg higher and hallwayWidth 4: first[0] grows by 2 and
            // first[1] shrinks by 2. third[0] moves right by 2 and shrinks by 2, and third[1]
            // moves left by 2 and grows by 2, so their far ends stay put. The crossbar walls move
            // down and up by 2 + wallWidth.
            if (sHallways[0].getStartPoint().y > sHallways[2].getStartPoint().y) {
                first[0].setWidth(first[0].getWidth() + hallwayWidth / 2);
                first[1].setWidth(first[1].getWidth() - hallwayWidth / 2);
                middle[0].setPosition(new Vector2(middle[0].getPosition().x, middle[0].getPosition().y - hallwayWidth / 2 - wallWidth));
                middle[1].setPosition(new Vector2(middle[1].getPosition().x, middle[1].getPosition().y + hallwayWidth / 2 + wallWidth));
                third[0].setPosition(new Vector2(third[0].getPosition().x + hallwayWidth / 2, third[0].getPosition().y));
                third[1].setPosition(new Vector2(third[1].getPosition().x - hallwayWidth / 2, third[1].getPosition().y));
                third[0].setWidth(third[0].getWidth() - hallwayWidth / 2);
                third[1].setWidth(third[1].getWidth() + hallwayWidth / 2);
            } else {
                first[0].setWidth(first[0].getWidth() - hallwayWidth / 2);
                first[1].setWidth(first[1].getWidth() + hallwayWidth / 2);
                middle[0].setPosition(new Vector2(middle[0].getPosition().x, middle[0].getPosition().y + hallwayWidth / 2 + wallWidth));
                middle[1].setPosition(new Vector2(middle[1].getPosition().x, middle[1].getPosition().y - hallwayWidth / 2 - wallWidth));
                third[0].setPosition(new Vector2(third[0].getPosition().x - hallwayWidth / 2, third[0].getPosition().y));
                third[1].setPosition(new Vector2(third[1].getPosition().x + hallwayWidth / 2, third[1].getPosition().y));
                third[0].setWidth(third[0].getWidth() + hallwayWidth / 2);
                third[1].setWidth(third[1].getWidth() - hallwayWidth / 2);
            }
        } else {
            // A horizontal Z applies the same pattern to the legs' heights and y positions and to
            // the crossbar walls' x positions.
            if (sHallways[0].getStartPoint().x > sHallways[2].getStartPoint().x) {
                first[0].setHeight(first[0].getHeight() - hallwayWidth / 2);
                first[1].setHeight(first[1].getHeight() + hallwayWidth / 2);
                middle[0].setPosition(new Vector2(middle[0].getPosition().x + hallwayWidth / 2 + wallWidth, middle[0].getPosition().y));
                middle[1].setPosition(new Vector2(middle[1].getPosition().x - hallwayWidth / 2 - wallWidth, middle[1].getPosition().y));
                third[0].setPosition(new Vector2(third[0].getPosition().x, third[0].getPosition().y - hallwayWidth / 2));
                third[1].setPosition(new Vector2(third[1].getPosition().x, third[1].getPosition().y + hallwayWidth / 2));
                third[0].setHeight(third[0].getHeight() + hallwayWidth / 2);
                third[1].setHeight(third[1].getHeight() - hallwayWidth / 2);
            } else {
                first[0].setHeight(first[0].getHeight() + hallwayWidth / 2);
                first[1].setHeight(first[1].getHeight() - hallwayWidth / 2);
                middle[0].setPosition(new Vector2(middle[0].getPosition().x - hallwayWidth / 2 - wallWidth, middle[0].getPosition().y));
                middle[1].setPosition(new Vector2(middle[1].getPosition().x + hallwayWidth / 2 + wallWidth, middle[1].getPosition().y));
                third[0].setPosition(new Vector2(third[0].getPosition().x, third[0].getPosition().y + hallwayWidth / 2));
                third[1].setPosition(new Vector2(third[1].getPosition().x, third[1].getPosition().y - hallwayWidth / 2));
                third[0].setHeight(third[0].getHeight() - hallwayWidth / 2);
                third[1].setHeight(third[1].getHeight() + hallwayWidth / 2);
            }
        }

        // Returned order: first leg, crossbar, second leg, two walls each.
        first.AddRange(middle);
        first.AddRange(third);
        return first;
    }

    /// <summary>
    /// Makes the two side walls of one segment, each spanning its full length. A vertically divided
    /// segment gets horizontal strips: index 0 at y + hallwayWidth/2 facing Down, and index 1 at y
    /// minus pad facing Up. Otherwise it gets vertical strips: index 0 at x minus pad facing Right,
    /// and index 1 at x + hallwayWidth/2. Example: segment (0,0)-(5,0), hallwayWidth 4, wallWidth 1
    /// gives walls at (0,2) and (0,-3), each 5 by 1.
    /// </summary>
    private List<IWallDefinition> getWallsByCollisionPoints(int indexOfHallway) {
        List<IWallDefinition> result = new List<IWallDefinition>();

        Vector2 start = sHallways[indexOfHallway].getStartPoint();
        Vector2 end = sHallways[indexOfHallway].getEndPoint();

        if (sHallways[indexOfHallway].isVerticallyDivided()) {
            result.Add(new WallDefiniton(new Vector2(start.x, start.y + hallwayWidth / 2), end.x - start.x, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Down }, sHallways[indexOfHallway]));
            result.Add(new WallDefiniton(new Vector2(start.x, start.y - (hallwayWidth / 2 + wallWidth)), end.x - start.x, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Up }, sHallways[indexOfHallway]));

        } else {
            // Height is end.y - start.y, so a segment running toward smaller y gives a negative
            // height.
            result.Add(new WallDefiniton(new Vector2(start.x - (wallWidth + hallwayWidth / 2), start.y), wallWidth, end.y - start.y, new IWallDefinition.Side[] { IWallDefinition.Side.Right }, sHallways[indexOfHallway]));
            result.Add(new WallDefiniton(new Vector2(start.x + hallwayWidth / 2, start.y), wallWidth, end.y - start.y, new IWallDefinition.Side[1], sHallways[indexOfHallway]));
        }
        return result;
    }

    public bool isVerticallyDivided() {
        return vertical;
    }

    /// <summary>
    /// Returns an empty string when debug is off, so log messages built from it cost little in that
    /// case.
    /// </summary>
    public string print() {
        if (!DebugInfo.isDebug()) {
            return string.Empty;
        }
        return "ZHallway: \n startPoint: [" + getStartPoint().x + "," + getStartPoint().y + "];[" + getEndPoint().x + "," + getEndPoint().y + "]; vertical: " + vertical;
    }

    /// <summary>
    /// Creates the list on first use and appends without checking for duplicates.
    /// </summary>
    public void addIntersectionHallway(IHallwayContainerSP hallway) {
        if (intersectionHallways == null) {
            intersectionHallways = new List<IHallwayContainerSP>(2);   
        }
        intersectionHallways.Add(hallway);
    }

    /// <summary>
    /// Leaves an empty list behind, which the Count checks elsewhere treat the same as null.
    /// </summary>
    public void clearIntersectionHallways() {
        if (intersectionHallways != null) {
            intersectionHallways.Clear();
        }
    }

    /// <summary>
    /// Creates a locked door at each end whose lock is a key ID above zero, so ends holding -1, -2
    /// or 0 get none. A vertical Z places doors at the end point moved hallwayWidth/2 down in y
    /// with angle -90. A horizontal Z moves them hallwayWidth/2 left in x with angle 0. The width
    /// arguments shadow the fields.
    /// </summary>
    public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth) {
        List<IDoorDefinition> result = new List<IDoorDefinition>();
        


        int keyID;
        Vector2 position;

        keyID = startLock;
        if (vertical) {
            if (keyID > 0) {
                position = new Vector2(sHallways[0].getStartPoint().x, sHallways[0].getStartPoint().y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90, keyID));
            }
            keyID = endLock;
            if (keyID > 0) {
                // sHallways.Count - 1 is the second leg, index 2.
                position = new Vector2(sHallways[sHallways.Count - 1].getEndPoint().x, sHallways[sHallways.Count - 1].getEndPoint().y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90, keyID));
            }
        } else {
            if (keyID > 0) {
                position = new Vector2(sHallways[0].getStartPoint().x - hallwayWidth / 2, sHallways[0].getStartPoint().y);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0, keyID));
            }
            keyID = endLock;
            if (keyID > 0) {
                position = new Vector2(sHallways[sHallways.Count - 1].getEndPoint().x - hallwayWidth / 2, sHallways[sHallways.Count - 1].getEndPoint().y);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0, keyID));
            }
        }
        return result;
    }

    public int getStartLock() {
        return startLock;
    }
    public int getEndLock() {
        return endLock;
    }

    /// <summary>
    /// Returns null when both ends hold values above -1, meaning both carry key IDs, including 0.
    /// Otherwise it creates a door for each end still at -1, passes -1 as its key, and marks that
    /// end -2. A repeat call therefore returns an empty list rather than new doors.
    /// </summary>
    public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth) {
        if (startLock > -1 && endLock > -1) {
            return null;
        }

        List<IDoorDefinition> result = new List<IDoorDefinition>();



        int keyID;
        Vector2 position;

        keyID = startLock;
        if (vertical) {
            if (keyID == -1) {
                position = new Vector2(sHallways[0].getStartPoint().x, sHallways[0].getStartPoint().y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90, keyID));
                // -2 is not above zero, so getDoors still creates no locked door for this end.
                startLock = -2;
            }
            keyID = endLock;
            if (keyID == -1) {
                position = new Vector2(sHallways[sHallways.Count - 1].getEndPoint().x, sHallways[sHallways.Count - 1].getEndPoint().y - hallwayWidth / 2);
                result.Add(new DoorDefiniton(position, hallwayWidth, -90, keyID));
                endLock = -2;
            }
        } else {
            if (keyID == -1) {
                position = new Vector2(sHallways[0].getStartPoint().x - hallwayWidth / 2, sHallways[0].getStartPoint().y);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0, keyID));
                startLock = -2;
            }
            keyID = endLock;
            if (keyID == -1) {
                position = new Vector2(sHallways[sHallways.Count - 1].getEndPoint().x - hallwayWidth / 2, sHallways[sHallways.Count - 1].getEndPoint().y);
                result.Add(new DoorDefiniton(position, hallwayWidth, 0, keyID));
                endLock = -2;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the internal list itself, not a copy, viewed through the interface, with the
    /// segments in leg, crossbar, leg order.
    /// </summary>
    public IEnumerable<IHallwayDefinition> getSHallwayDefinitions() {
        return this.sHallways;
    }

    public Vector2 getStartPosition() {
        return getStartPoint();
    }

    public Vector2 getEndPosition() {
        return getEndPoint();
    }

    /// <summary>
    /// Returns a constant false regardless of the vertical field; isVerticallyDivided is the method
    /// that reports the field.
    /// </summary>
    public bool isVertical() {
        return false;
    }

    /// <summary>
    /// Always false, for any position and either side.
    /// </summary>
    public bool canPlaceTorch(float position, bool isleftSide) {
        return false;
    }
}
