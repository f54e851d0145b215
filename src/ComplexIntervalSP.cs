/*
 * Holds a set of one-dimensional sub-intervals as a list of IntervalSP, expected in ascending,
 * non-overlapping order, with the first element giving the start and the last giving the end.
 * Overlap, intersection and removal all work on those sub-intervals. intersect(IIntervalSP) hands
 * the call to the other object, so the overload matching this concrete type runs. removeInterval
 * swaps in a new list. The contains and getTheNearestNode lookups scan a caller-supplied node list
 * from an index, and they answer only when a start node was given to the constructor.
 */
using System.Collections.Generic;

public class ComplexIntervalSP :  IIntervalSP
{
    /// <summary>
    /// Sub-intervals in ascending order; getStart reads the first and getEnd reads the last, so an
    /// empty list makes both throw on indexing.
    /// </summary>
    private List<IntervalSP> intervals;
    /// <summary>
    /// Set only by the three-argument constructor; while it is null, both list-scanning lookups
    /// return their empty result.
    /// </summary>
    private ISpacePartitioningNode startNode;

    public ComplexIntervalSP(float start, float end)
    {
        intervals = new List<IntervalSP>();

        // Reversed bounds are swapped, so new ComplexIntervalSP(5, 2) holds one sub-interval from
        // 2 to 5.
        if (start > end)
        {
            intervals.Add(new IntervalSP(end, start));
        }
        else
        {
            intervals.Add(new IntervalSP(start, end));
        }

        this.startNode = null;
    }

    public ComplexIntervalSP(List<IntervalSP> intervals)
    {
        // The list is kept by reference, not copied, so later changes the caller makes to it show
        // up here.
        this.intervals = intervals;
        this.startNode = null;
    }

    public ComplexIntervalSP(List<IntervalSP> intervals, ISpacePartitioningNode startNode)
    {
        this.intervals = intervals;
        this.startNode = startNode;
    }


    public float getStart()
    {
        return this.intervals[0].getStart();
    }

    public float getEnd()
    {
        return this.intervals[this.intervals.Count - 1].getEnd();
    }

    /// <summary>
    /// Measures the overlap of the outer bounds only and ignores gaps between sub-intervals: this
    /// spanning 0..10 and the other spanning 4..12 give min(10, 12) - max(0, 4) = 6. Disjoint
    /// inputs give a negative value and touching ones give zero.
    /// </summary>
    public float basicIntersect(IIntervalSP interval)
    {
        float s = getStart() > interval.getStart() ? getStart() : interval.getStart();
        float e = getEnd() < interval.getEnd() ? getEnd() : interval.getEnd();

        return e - s;
    }

    /// <summary>
    /// Same calculation with explicit bounds; getTheNearestNode passes a single point as both
    /// bounds.
    /// </summary>
    public float basicIntersect(float sin, float ein)
    {
        float s = getStart() > sin ? getStart() : sin;
        float e = getEnd() < ein ? getEnd() : ein;

        return e - s;
    }


    public float basicIntersect(IIntervalSP interval, out float s, out float e)
    {
        s = getStart() > interval.getStart() ? getStart() : interval.getStart();
        e = getEnd() < interval.getEnd() ? getEnd() : interval.getEnd();

        return e - s;
    }

    public float getRandomPoint(ILevelPRNG rnd)
    {
        // Picks a sub-interval by index, with Count - 1 as the bound handed to the generator, then
        // asks that sub-interval for a point inside it.
        int index = rnd.getRandomInt(this.intervals.Count - 1);

        return this.intervals[index].getRandomPoint(rnd);
    }

    public bool intersect(IIntervalSP interval, out IIntervalSP resultInterval)
    {
        // Double dispatch: the argument calls back with this typed as ComplexIntervalSP, so the
        // overload that runs depends on both concrete types.
        return interval.intersect(this, out resultInterval);
    }

    #region INTERSECT TYPES

    public bool intersect(IntervalSP interval, out IIntervalSP resultInterval)
    {
        DebugInfo.error("intersect complexIntervalSP: " + print() + ", interval: " + interval.print());
        float s = 0, e = 0;
        List<IntervalSP> intersections = new List<IntervalSP>();

        // Each sub-interval is clipped against the single interval, and only overlaps longer than
        // zero are kept, so sub-intervals that merely touch it are dropped. Example: 0..2 and 4..6
        // against 1..5 give 1..2 and 4..5.
        for (int i = 0; i < this.intervals.Count; i++)
        {
            if (this.intervals[i].basicIntersect(interval, out s, out e) > 0)
            {
                DebugInfo.normal("s: " + s + " , e: " + e);
                intersections.Add(new IntervalSP(s, e));
            }
        }

        if (intersections.Count > 0)
        {
            // Two or more pieces are wrapped in a new ComplexIntervalSP; a single piece is
            // returned as the plain IntervalSP.
            if (intersections.Count > 1)
            {
                resultInterval = new ComplexIntervalSP(intersections);
                return true;
            }

            resultInterval = intersections[0];
            return true;
        }

        resultInterval = null;
        return false;
    }

    public bool intersect(ComplexIntervalSP interval, out IIntervalSP resultInterval)
    {
        float s, e;
        List<IntervalSP> intersections = new List<IntervalSP>();
        List<IntervalSP> thisList = this.intervals;
        List<IntervalSP> intList = interval.intervals;

        // Two-pointer sweep over both lists, each of which must be ascending and non-overlapping.
        // After each pair, the sub-interval that ends first is advanced (this list on a tie),
        // since it cannot overlap anything further along the other list. Example: this 0..3, 5..8
        // against other 2..6 yields 2..3, then 5..6, then the other list runs out.
        int thisI = 0, intI = 0;
        while (thisList.Count > thisI && intList.Count > intI)
        {

            if (thisList[thisI].basicIntersect(intList[intI], out s, out e) > 0)
            {
                intersections.Add(new IntervalSP(s, e));
            }

            if (thisList[thisI].getEnd() > intList[intI].getEnd())
            {
                intI++;
            }
            else
            {
                thisI++;
            }
        }

        if (intersections.Count > 0)
        {
            // Unlike the overload above, even a single piece comes back wrapped in a
            // ComplexIntervalSP.
            resultInterval = new ComplexIntervalSP(intersections);
            return true;
        }

        resultInterval = null;
        return false;
    }
    #endregion

    public List<IntervalSP> getIntervals()
    {
        // Returns the live list, not a copy; removeInterval later replaces it with a new list, so
        // references taken earlier go stale.
        return this.intervals;
    }

    #region temporary functions
    public bool contains(bool vertical, float connectionPoint, out IIntervalObject intervalObject, List<ISpacePartitioningNode> list, int index, float wallWidth, float hallwayWidth,
        bool isLeftSide)
    {

        // Walks the list from index and stops at the first node whose plain interval holds the
        // point. It reports that node, and whether the node's side-trimmed interval from
        // getIntervalWithoutErrorsBySide still holds the point. The hallway below (vertical) or to
        // the right (horizontal) of node i is tested too, but only when it connects directly to
        // node i + 1. If nothing is found, or there is no start node, the result is null and
        // false.
        if (startNode != null)
        {
            if (vertical)
            {
                for (int i = index; i < list.Count; i++)
                {
                    if (list[i].getInterval(vertical).contains(connectionPoint))
                    {
                        intervalObject = list[i];
                        return list[i].getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
                    }


                    IHallwayContainerSP hw = list[i].getDownHallway();
                    if (hw != null && ((i + 1) < list.Count && hw.isDirectlyConnectedNode(list[i + 1])))
                    {
                        if (hw.getInterval(vertical).contains(connectionPoint))
                        {
                            intervalObject = hw;

                            return hw.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
                        }
                    }

                }
            }
            else
            {
                for (int i = index; i < list.Count; i++)
                {
                    if (list[i].getInterval(vertical).contains(connectionPoint))
                    {
                        intervalObject = list[i];

                        return list[i].getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
                    }

                    IHallwayContainerSP hw = list[i].getRightHallway();
                    if (hw != null && ((i + 1) < list.Count && hw.isDirectlyConnectedNode(list[i + 1])))
                    {

                        if (hw.getInterval(vertical).contains(connectionPoint))
                        {
                            intervalObject = hw;
                            return hw.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
                        }
                    }
                }
            }
        }


        intervalObject = null;
        return false;

    }

    public float getIntervalRemoveStart(float hallwayWidth, float wallWidth)
    {
        // Widens the outer start by half the hallway width plus one wall: start 10, hallway 2 and
        // wall 1 give 10 - (1 + 1) = 8.
        return getStart() - (hallwayWidth / 2 + wallWidth);
    }

    public float getIntervalRemoveEnd(float hallwayWidth, float wallWidth)
    {
        // Mirror of the start: end 20 with the same widths gives 22.
        return getEnd() + (hallwayWidth / 2 + wallWidth);

    }

    public ISpacePartitioningNode getTheNearestNode(bool verticallyDivided, float connectionPoint, List<ISpacePartitioningNode> list, int index)
    {
        ISpacePartitioningNode theNearestNode = null;
        float basicIntersect;
        // Starts below any real result so the first node scanned is always taken; the result stays
        // null when no node is scanned.
        float theNearestIntersect = float.MinValue;

        if (startNode != null)
        {
            if (verticallyDivided)
            {
                for (int i = index; i < list.Count; i++)
                {

                    // With the point as both bounds, basicIntersect computed as in this class
                    // gives 0 for a point inside the interval. Outside it gives minus the distance
                    // to the nearer bound (interval 0..4 and point 6 give 4 - 6 = -2). The largest
                    // value therefore marks the containing or closest node, and the strict
                    // comparison keeps the first node on ties.
                    basicIntersect = list[i].getInterval(verticallyDivided).basicIntersect(connectionPoint, connectionPoint);

                    if (basicIntersect > theNearestIntersect)
                    {
                        theNearestNode = list[i];
                        theNearestIntersect = basicIntersect;
                    }
                }
            }
            else
            {
                for (int i = index; i < list.Count; i++)
                {

                    basicIntersect = list[i].getInterval(verticallyDivided).basicIntersect(connectionPoint, connectionPoint);

                    if (basicIntersect > theNearestIntersect)
                    {
                        theNearestNode = list[i];
                        theNearestIntersect = basicIntersect;
                    }
                }
            }
        }


        return theNearestNode;
    }

    public IIntervalSP removeInterval(float sForRemove, float eForRemove)
    {
        List<IntervalSP> newList = new List<IntervalSP>();
        float lengthOfIntersection;
        for (int i = 0; i < this.intervals.Count; i++)
        {
            // Only sub-intervals that overlap the removed range by more than zero are split, via
            // IntervalSP.removeInterval, which receives the overlap length. The others are carried
            // over unchanged, so the list order is kept.
            lengthOfIntersection = this.intervals[i].basicIntersect(sForRemove, eForRemove);
            if (lengthOfIntersection > 0)
            {
                List<IntervalSP> list = this.intervals[i].removeInterval(sForRemove, eForRemove, lengthOfIntersection);
                newList.AddRange(list);
            }
            else
            {
                newList.Add(this.intervals[i]);
            }
        }

        // Mutates this object and returns it, rather than building a new interval.
        this.intervals = newList;
        return this;
    }

    /// <summary>
    /// Returns true when every sub-interval is empty.
    /// </summary>
    public bool isEmpty()
    {
        // An empty list also counts as empty and reaches the error log.
        for (int i = 0; i < this.intervals.Count; i++)
        {
            if (!this.intervals[i].isEmpty())
            {
                return false;
            }
        }

        DebugInfo.error("ComplexInterval is EMPTY !!!!!");

        return true;
    }

    public bool contains(float connectionPoint)
    {
        for (int i = 0; i < this.intervals.Count; i++)
        {
            if (this.intervals[i].contains(connectionPoint))
            {
                return true;
            }
        }

        return false;
    }

    public float getLength()
    {
        // Spans from the first start to the last end, gaps included: 0..2 and 5..6 give 6.
        return getEnd() - getStart();
    }
    #endregion

    public float getMiddlePoint()
    {
        return (getEnd() + getStart()) / 2.0f;
    }

    public float getMiddlePoint(IIntervalSP interval)
    {
        // Builds the gap from this end to the other's start and the gap from the other's end to
        // this start, then returns the middle of whichever has the shorter getLength.
        IIntervalSP first = new IntervalSP(getEnd(), interval.getStart());
        IIntervalSP second = new IntervalSP(interval.getEnd(), getStart());

        if (first.getLength() < second.getLength())
        {
            return first.getMiddlePoint();
        }
        else
        {
            return second.getMiddlePoint();
        }

    }

    #region debug
    public string print()
    {
        string s = "ComplexInterval: \n";

        for (int i = 0; i < this.intervals.Count; i++)
        {
            s += this.intervals[i].print() + "\n";

        }

        return s;
    }
    #endregion
}
