/*
 * Models a closed one-dimensional range on one axis of the level, always stored with start no
 * greater than end. It supplies the arithmetic used to match partition cells and hallways: signed
 * overlap, splitting out a removed span, and gaps and midpoints between ranges. Intersections
 * return a signed length, so a negative value measures a gap rather than an overlap. The
 * node-aware lookups scan a list of partition nodes from a given index, and they act only when the
 * interval was built with a start node.
 */
using System.Collections.Generic;

public class IntervalSP : IIntervalSP {
	private float start;
	private float end;
	private ISpacePartitioningNode startNode;
	private static IntervalSP emptyInterval;

	/// <summary>
	/// Swaps the arguments when they are given in reverse, so (5, 2) becomes [2, 5]; every method
	/// relies on start &lt;= end.
	/// </summary>
	public IntervalSP(float start, float end) {
		if (start > end) {
			this.end = start;
			this.start = end;
		}
		else {
			this.start = start;
			this.end = end;
		}

		this.startNode = null;
	}

	/// <summary>
	/// When notSwap is true the arguments are discarded and the interval is [0, 0]; otherwise it
	/// behaves like the two-argument constructor.
	/// </summary>
	public IntervalSP(float start, float end, bool notSwap) {
		if (notSwap) {
			this.start = 0;
			this.end = 0;
			startNode = null;
		}
		else {
			if (start > end) {
				this.end = start;
				this.start = end;
			}
			else {
				this.start = start;
				this.end = end;
			}

			this.startNode = null;
		}
	}

	public IntervalSP(float start, float end, ISpacePartitioningNode startNode) {
		this.startNode = startNode;
		if (start > end) {
			this.end = start;
			this.start = end;
		}
		else {
			this.start = start;
			this.end = end;
		}
	}

	/// <summary>
	/// Resolves to the start-node overload with null, giving [0, 0], which isEmpty reports as
	/// empty.
	/// </summary>
	public IntervalSP() : this(0, 0, null) {

	}

	public static IntervalSP getEmpty() {
		if (emptyInterval == null) {
			emptyInterval = new IntervalSP(0, 0);
		}

		return emptyInterval;
	}

	public float getStart() {
		return start;
	}

	public float getEnd() {
		return end;
	}

	/// <summary>
	/// Signed overlap length, computed as the smaller end minus the larger start. [0,5] with [3,8]
	/// gives 5-3=2, and [0,2] with [5,8] gives 2-5=-3, the negated gap. Touching ranges give 0.
	/// </summary>
	public float basicIntersect(IIntervalSP interval) {
		float startMax = (getStart() > interval.getStart()) ? getStart() : interval.getStart();
		float endMin = (getEnd() < interval.getEnd()) ? getEnd() : interval.getEnd();

		return endMin - startMax;
	}

	/// <summary>
	/// Same signed overlap against [sin, ein]. With sin == ein it returns 0 when the point lies
	/// inside and minus its distance otherwise.
	/// </summary>
	public float basicIntersect(float sin, float ein) {
		float startMax = (getStart() > sin) ? getStart() : sin;
		float endMin = (getEnd() < ein) ? getEnd() : ein;

		return endMin - startMax;
	}

	public float basicIntersect(IIntervalSP interval, out float s, out float e) {
		s = (getStart() > interval.getStart()) ? getStart() : interval.getStart();
		e = (getEnd() < interval.getEnd()) ? getEnd() : interval.getEnd();

		return e - s;
	}

	public float getRandomPoint(ILevelPRNG rnd) {
		return rnd.getRandom(this.start, this.end);
	}

	/// <summary>
	/// The result goes through the swapping constructor, so for disjoint inputs it holds the gap
	/// between them; only a strictly positive overlap returns true.
	/// </summary>
	public bool intersect(IntervalSP interval, out IIntervalSP resultInterval) {
		float s, e;
		this.basicIntersect(interval, out s, out e);

		resultInterval = new IntervalSP(s, e);

		return (e - s > 0);

	}

	public bool intersect(ComplexIntervalSP interval, out IIntervalSP resultInterval) {
		return interval.intersect(this, out resultInterval);
	}

	/// <summary>
	/// Hands the work to the other interval, passing this one as the argument.
	/// </summary>
	public bool intersect(IIntervalSP interval, out IIntervalSP resultInterval) {
		return interval.intersect(this, out resultInterval);
	}

	public bool contains(float connectionPoint) {
		return (connectionPoint >= start && connectionPoint <= end);
	}

	//obj the nearest object
	//if the object is hallway has to be directly connected who object
	public bool contains(bool vertical, float connectionPoint, out IIntervalObject intervalObject, List<ISpacePartitioningNode> list, int index, float wallWidth, float hallwayWidth, bool isLeftSide) {
		// Returns false with a null object when there is no start node or nothing from index
		// onward covers the point. The first node whose raw interval covers the point decides the
		// result, even if its narrowed interval then rejects it. Otherwise the hallway below
		// (vertical) or to the right (horizontal) is checked, but only when it links node i
		// directly to node i+1.
		if (startNode != null) {
			if (vertical) {
				for (int i = index; i < list.Count; i++) {

					if (list[i].getInterval(vertical).contains(connectionPoint)) {
						intervalObject = list[i];
						return list[i].getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
					}

					IHallwayContainerSP hallway = list[i].getDownHallway();
					if (hallway != null && i + 1 < list.Count && hallway.isDirectlyConnectedNode(list[i + 1]) &&
						hallway.getInterval(vertical).contains(connectionPoint)) {
						intervalObject = hallway;
						return hallway.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
					}
				}
			}
			else {
				for (int i = index; i < list.Count; i++) {

					if (list[i].getInterval(vertical).contains(connectionPoint)) {
						intervalObject = list[i];
						return list[i].getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
					}

					IHallwayContainerSP hallway = list[i].getRightHallway();
					if (hallway != null && i + 1 < list.Count && hallway.isDirectlyConnectedNode(list[i + 1]) && hallway.getInterval(vertical).contains(connectionPoint)) {
						intervalObject = hallway;
						return hallway.getIntervalWithoutErrorsBySide(wallWidth, hallwayWidth, vertical, isLeftSide).contains(connectionPoint);
					}
				}
			}
		}

		intervalObject = null;
		return false;
	}


	/// <summary>
	/// Returns the parts of this interval outside [sForRemove, eForRemove], keeping each only if
	/// its length is positive. [0,10] minus [3,5] gives [0,3] and [5,10]. Minus [8,12], only [0,8]
	/// survives, because [10,12] clipped to this interval has length 0.
	/// </summary>
	public List<IntervalSP> removeInterval(float sForRemove, float eForRemove, float lengthOfIntersection) {
		float hallwayWidth = eForRemove - sForRemove;

		List<IntervalSP> results = new List<IntervalSP>();

		IntervalSP removeStartInterval = new IntervalSP(sForRemove, this.getStart());
		IntervalSP removeEndInterval = new IntervalSP(eForRemove, this.getEnd());


		float result_s, result_e;

		if (removeStartInterval.basicIntersect(this, out result_s, out result_e) > 0) {

			results.Add(new IntervalSP(result_s, result_e));

		}

		if (removeEndInterval.basicIntersect(this, out result_s, out result_e) > 0) {
			results.Add(new IntervalSP(result_s, result_e));
		}

		return results;
	}

	public IIntervalSP removeInterval(float sForRemove, float eForRemove) {
		float hallwayWidth = eForRemove - sForRemove;


		float lengthOfIntersection = basicIntersect(sForRemove, eForRemove);

		List<IntervalSP> results = new List<IntervalSP>();

		IntervalSP removeStartInterval = new IntervalSP(sForRemove, this.getStart());
		IntervalSP removeEndInterval = new IntervalSP(eForRemove, this.getEnd());

		float result_s, result_e;
		if (removeStartInterval.basicIntersect(this, out result_s, out result_e) > 0) {

			results.Add(new IntervalSP(result_s, result_e));

		}

		if (removeEndInterval.basicIntersect(this, out result_s, out result_e) > 0) {
			results.Add(new IntervalSP(result_s, result_e));
		}


		// Two pieces become a ComplexIntervalSP, one is returned as is, and none yields an empty
		// [0, 0].
		if (results.Count > 1) {
			return new ComplexIntervalSP(results);
		}

		else if (results.Count > 0) {
			return results[0];
		}

		return new IntervalSP();

	}

	/// <summary>
	/// Widens the start by half a hallway plus a wall: start 10, hallway 1 and wall 1 give 8.5.
	/// </summary>
	public float getIntervalRemoveStart(float hallwayWidth, float wallWidth) {
		return getStart() - (hallwayWidth / 2 + wallWidth);
	}

	public float getIntervalRemoveEnd(float hallwayWidth, float wallWidth) {
		return getEnd() + (hallwayWidth / 2 + wallWidth);
	}

	public bool isEmpty() {
		if (getEnd() - getStart() > 0) {
			return false;
		}
		return true;
	}

	public List<IntervalSP> getIntervals() {
		List<IntervalSP> result = new List<IntervalSP>(1);
		result.Add(this);
		return result;
	}

	/// <summary>
	/// Scores each node by the point overlap, which is 0 inside and the negative distance outside;
	/// ties keep the earlier node. Returns null without a start node or when index is past the end.
	/// </summary>
	public ISpacePartitioningNode getTheNearestNode(bool verticallyDivided, float connectionPoint, List<ISpacePartitioningNode> list, int index) {
		ISpacePartitioningNode result = null;
		float maxLength = float.MinValue;
		if (startNode != null) {
			if (verticallyDivided) {

				for (int i = index; i < list.Count; i++) {
					float intervalLength = list[i].getInterval(verticallyDivided).basicIntersect(connectionPoint, connectionPoint);
					if (intervalLength > maxLength) {
						result = list[i];
						maxLength = intervalLength;
					}
				}
			}
			else {
				for (int i = index; i < list.Count; i++) {
					float intervalLength = list[i].getInterval(verticallyDivided).basicIntersect(connectionPoint, connectionPoint);
					if (intervalLength > maxLength) {
						result = list[i];
						maxLength = intervalLength;
					}
				}
			}
		}

		return result;
	}


	public float getLength() {
		return getEnd() - getStart();
	}

	public float getMiddlePoint() {
		return (getEnd() + getStart()) / 2.0f;
	}

	/// <summary>
	/// Takes the shorter of the two gaps between the ranges in either order and returns its
	/// midpoint. [0,2] and [5,8] give gaps [2,5] and [0,8], so the result is 3.5.
	/// </summary>
	public float getMiddlePoint(IIntervalSP interval) {
		IIntervalSP intervalAB = new IntervalSP(this.getEnd(), interval.getStart());
		IIntervalSP intervalBA = new IntervalSP(interval.getEnd(), this.getStart());

		//interval with less length
		if (intervalAB.getLength() < intervalBA.getLength()) {
			return intervalAB.getMiddlePoint();
		}

		return intervalBA.getMiddlePoint();
	}

	public string print() {
		return ("IntervalSP: (" + getStart() + "," + getEnd() + ")");
	}
}
