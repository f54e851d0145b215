/*
 * One straight hallway segment running in a single direction from a start grid point to an end
 * grid point. The left room sits at the start and the right room at the end. Door positions and
 * walls are worked out by the stored direction from the two points and the widths. Connecting
 * another hallway wraps both segments in a ComplexHallwayContainer. Rooms are assigned after
 * construction and dropped by destroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class StraightHallwayContainer : IHallwayDefinition, IHallwayContainer {
	private Vector2Int startPoint;
	private Vector2Int endPoint;
	private IDirection direction;
	private int wallWidth;
	private int hallwayWidth;
	private IRoomContainer leftRoom;
	private IRoomContainer rightRoom;
	private int numberOfDoors = 0;

	public StraightHallwayContainer(Vector2Int startPoint, Vector2Int endPoint, int wallWidth, int hallwayWidth, IDirection direction) {
		this.startPoint = startPoint;
		this.endPoint = endPoint;
		this.wallWidth = wallWidth;
		this.hallwayWidth = hallwayWidth;
		this.direction = direction;
	}

	public IRoomContainer getLeftRoom() {
		return this.leftRoom;
	}

	public IRoomContainer getRightRoom() {
		return this.rightRoom;
	}

	/// <summary>
	/// Rooms are compared by reference; a room at neither end is logged and yields null.
	/// </summary>
	public IRoomContainer getOppositeRoom(IRoomContainer actualRoom) {
		if (actualRoom == this.leftRoom) {
			return this.rightRoom;
		} else if (actualRoom == this.rightRoom) {
			return this.leftRoom;
		}
		DebugInfo.error("StraightHallwayContainer GetOppositeRoom NO RESULT");
		return null;
	}

	public void setLeftRoom(IRoomContainer leftRoom) {
		this.leftRoom = leftRoom;
	}

	public void setRightRoom(IRoomContainer rightRoom) {
		this.rightRoom = rightRoom;
	}

	public void destroy() {
		this.leftRoom = null;
		this.rightRoom = null;
	}

	/// <summary>
	/// A straight segment has a single direction, so start, end and opposite directions are all
	/// this one object whichever room is asked about.
	/// </summary>
	public IDirection getEndDirection() {
		return this.direction;
	}

	public IDirection getStartDirection() {
		return this.direction;
	}

	public IDirection getOppositeDirection(IRoomContainer actualRoom) {
		return this.direction;
	}

	public Vector2Int getStartPoint() {
		return this.startPoint;
	}

	public Vector2Int getEndPoint() {
		return this.endPoint;
	}

	/// <summary>
	/// A straight hallway is its own only straight segment, returned as a one-item list.
	/// </summary>
	public List<StraightHallwayContainer> getStraightHallways() {
		List<StraightHallwayContainer> result = new List<StraightHallwayContainer>();
		result.Add(this);
		return result;
	}

	/// <summary>
	/// The new complex container lists this hallway first, then the connected one.
	/// </summary>
	public IHallwayContainer connectHallway(IHallwayContainer hallwayToConnect) {
		List<IHallwayContainer> hws = new List<IHallwayContainer>();
		hws.Add(this);
		hws.Add(hallwayToConnect);
		return new ComplexHallwayContainer(hws);
	}

	public void print() {
		if (DebugInfo.isDebug()) {
			DebugInfo.normal("HALLWAY: [" + startPoint.getX() + "," + startPoint.getY() + "],[" + endPoint.getX() + "," + endPoint.getY() + "] endDirection: " + direction);
		}
	}

	/// <summary>
	/// Uses the wallWidth parameter, not the field. The left room's door is offset from the start
	/// point by the negated width and the right room's from the end point by the positive width;
	/// for example, UpDirection gives (x - hallwayWidth/2, y + offset), placing the door below the
	/// start or above the end.
	/// </summary>
	public Vector2Int getDoorPosition(IRoomContainer room, int wallWidth) {
		if (this.leftRoom == room) {
			return this.direction.getDoorPosition(startPoint, -wallWidth, this.hallwayWidth);
		} else if (this.rightRoom == room) {
			return this.direction.getDoorPosition(endPoint, wallWidth, this.hallwayWidth);
		}
		DebugInfo.error("ERROR getDoorPosition NOT FOUND");
		return null;
	}

	/// <summary>
	/// The neighbouring directions let the direction adjust wall ends at joints; the parameterless
	/// overload passes null for both, treating the segment as standing alone.
	/// </summary>
	public List<IWallDefinition> getWalls(IDirection lastDirection, IDirection nextDirection) {
		return direction.getWalls(this, startPoint, endPoint, wallWidth, hallwayWidth, lastDirection, nextDirection);
	}

	public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth) {
		return null;
	}

	public List<IWallDefinition> getWalls() {
		return direction.getWalls(this, startPoint, endPoint, wallWidth, hallwayWidth, null, null);
	}

	/// <summary>
	/// Any room other than the left one, including an unknown room, gets the end point.
	/// </summary>
	public Vector2 getDoorPositionByRoom(IRoomContainer room) {
		return (room == leftRoom ? startPoint : endPoint);
	}

	public bool isVerticalEnd() {
		return (getStartPoint().getY() == getEndPoint().getY());
	}

	public bool isVerticalStart() {
		return (getStartPoint().getY() == getEndPoint().getY());
	}

	public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth) {
		return null;
	}

	public int getNumberOfDoors() {
		return this.numberOfDoors;
	}

	/// <summary>
	/// Only counts doors; nothing here caps the count.
	/// </summary>
	public void addNewDoor() {
		this.numberOfDoors++;
    }

	public IEnumerable<IHallwayDefinition> getSHallwayDefinitions() {
		return null;
	}

	public Vector2 getStartPosition() {
		return startPoint;
	}

	public Vector2 getEndPosition() {
		return endPoint;
	}

	public bool isVertical() {
		return direction.isVertical();
	}

    public bool canPlaceTorch(float position, bool isleftSide) {
		return true;
    }
}
