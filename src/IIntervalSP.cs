using System.Collections.Generic;

/// <summary>
/// One interval or a union of intervals on one axis, used to find where hallways fit.
/// </summary>
public interface IIntervalSP
{
    float getStart();
    float getEnd();
    float getLength();

    /// <summary>
    /// Signed overlap length: positive for an overlap, zero when touching, minus the gap otherwise.
    /// </summary>
    float basicIntersect(IIntervalSP interval);
    float basicIntersect(float sin, float ein);
    float basicIntersect(IIntervalSP interval, out float s, out float e);

    /// <summary>
    /// True for an overlap of positive length. The overloads by concrete type let an
    /// implementation pass itself back (double dispatch) instead of calling itself again.
    /// </summary>
    bool intersect(IIntervalSP interval, out IIntervalSP resultInterval);
    bool intersect(IntervalSP interval, out IIntervalSP resultInterval);
    bool intersect(ComplexIntervalSP interval, out IIntervalSP resultInterval);

    /// <summary>
    /// The interval with [sForRemove, eForRemove] cut out.
    /// </summary>
    IIntervalSP removeInterval(float sForRemove, float eForRemove);
    List<IntervalSP> getIntervals();
    bool isEmpty();

    float getRandomPoint(ILevelPRNG rnd);
    bool contains(float connectionPoint);

    /// <summary>
    /// Finds the room of list, or the hallway to the next room, at connectionPoint and tells
    /// whether a hallway from the given side fits there.
    /// </summary>
    bool contains(bool vertical, float connectionPoint, out IIntervalObject intervalObject, List<ISpacePartitioningNode> list, int index, float wallWidth, float hallwayWidth, bool isLeftSide);
    ISpacePartitioningNode getTheNearestNode(bool verticallyDivided, float connectionPoint, List<ISpacePartitioningNode> list, int index);

    float getMiddlePoint();

    /// <summary>
    /// Middle of the gap between this interval and the other.
    /// </summary>
    float getMiddlePoint(IIntervalSP interval);
    string print();
}
