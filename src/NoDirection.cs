/*
 * Provides a direction with no movement of its own. Its hallway has zero length at the given
 * point, and it probes and offers all four headings. It sizes rooms by scanning outward from a
 * single point. Its key, collision point and hallway slot methods follow a rightward move:
 * outgoing hallways go to the right slot and incoming ones to the left. Like the other directions
 * it is a lazily created singleton reset by clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoDirection : IDirection {

	private static NoDirection noDirection;

	private NoDirection(ILevelPRNG rnd) : base (rnd) {}

	/// <summary>
	/// Keeps the generator from the first call; later arguments are ignored until clear.
	/// </summary>
	public static IDirection getInstance (ILevelPRNG rnd)
	{
		if (noDirection == null) {
			noDirection = new NoDirection (rnd);
		}
		return noDirection;
	}
		
	/// <summary>
	/// Reports no incoming hallway whatever the room holds.
	/// </summary>
	public override bool isHallwayByDirectionIn (IRoomContainer room)
	{
		return false;
	}

	/// <summary>
	/// The same position object is passed as start and end and is not moved, so the hallway has no
	/// extent.
	/// </summary>
	public override IHallwayContainer moveDirection (ref Vector2Int position, int length, int wallWidth, int hallwayWidth)
	{
		return new StraightHallwayContainer (position, position, wallWidth, hallwayWidth, this);
	}

	public override Vector2Int getDoorPosition (Vector2Int position, int length, int hallwayWidth)
	{
		return position;
	}

	/// <summary>
	/// Probes up, down, right and left from one point in that order. Each heading whose free length
	/// reaches MIN_SHIFT_LENGTH is kept, with its length and end code at the same index in the
	/// three lists.
	/// </summary>
	public override bool findAllPossibleDirections (out List<IDirection> possibleDirections, out List<int> lengths, Vector2Int position, ICollisionNet collisionNet, out List<int> endNumbers,  int wallWidth, int hallwayWidth)
	{
		int value;
		ILevelPRNG rnd = getUsedRandomGenerator ();
		possibleDirections = new List<IDirection> ();
		lengths = new List<int> ();
		endNumbers = new List<int>();
		IDirection up = UpDirection.getInstance (rnd);
		int endValue = up.isPossibleToCreateHallway (position, out value, collisionNet, wallWidth, hallwayWidth);
		if (value >= IDirection.MIN_SHIFT_LENGTH) {
			endNumbers.Add (endValue);
			possibleDirections.Add (up);
			lengths.Add (value);
		}
		IDirection down = DownDirection.getInstance (rnd);
		endValue = down.isPossibleToCreateHallway (position, out value, collisionNet, wallWidth, hallwayWidth);
		if (value >= IDirection.MIN_SHIFT_LENGTH) {
			endNumbers.Add (endValue);
			possibleDirections.Add (down);
			lengths.Add (value);
		}
		IDirection right = RightDirection.getInstance (rnd);
		endValue = right.isPossibleToCreateHallway (position, out value, collisionNet, wallWidth, hallwayWidth);
		if (value >= IDirection.MIN_SHIFT_LENGTH) {
			endNumbers.Add (endValue);
			possibleDirections.Add (right);
			lengths.Add (value);
		}
		IDirection left = LeftDirection.getInstance (rnd);
		endValue = left.isPossibleToCreateHallway (position, out value, collisionNet, wallWidth, hallwayWidth);
		if (value >= IDirection.MIN_SHIFT_LENGTH) {
			endNumbers.Add (endValue);
			possibleDirections.Add (left);
			lengths.Add (value);
		}
		return possibleDirections.Count > 0;
	}

	/// <summary>
	/// Reports zero length and the HALLWAY code without reading the net.
	/// </summary>
	public override int isPossibleToCreateHallway (Vector2Int position, out int length, ICollisionNet collisionNet, int wallWidth, int hallwayWidth)
	{
		length = 0;
		return ICollisionNet.HALLWAY;
	}

	/// <summary>
	/// Offers every side whose hallway slot is still empty, probing from one cell outside the
	/// middle of that side; the right exit uses x + width. Up and down are fetched with
	/// getUsedRandomGenerator and right and left with the rnd field. Which generator is passed
	/// matters only if that singleton does not exist yet.
	/// </summary>
	public override bool getPossibleDirectionsFromRoom (IRoomContainer room, out List<IDirection> directions, out List<int> lengths, out List<Vector2Int> positions, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth)
	{
		directions = new List<IDirection> ();
		positions = new List<Vector2Int> ();
		lengths = new List<int> ();
		endNumbers = new List<int> ();
		Vector2Int position = room.getPosition();
		int width = room.getWidth ();
		int height = room.getHeight ();
		Vector2Int positionUp = new Vector2Int (position.getX () + width / 2, position.getY () + height);
		Vector2Int positionRight = new Vector2Int (position.getX () + width, position.getY () + height / 2);
		Vector2Int positionDown = new Vector2Int (position.getX () + width / 2, position.getY () - 1);
		Vector2Int positionLeft = new Vector2Int (position.getX () - 1, position.getY () + height / 2);
		IDirection up = UpDirection.getInstance(getUsedRandomGenerator());
		IDirection down = DownDirection.getInstance(getUsedRandomGenerator());
		int length;
		if (room.getUpHallway () == null) {
			int endValue = up.isPossibleToCreateHallway (positionUp, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (endValue);
				directions.Add (up);
				positions.Add (positionUp);
				lengths.Add (length);
			}
		}
		if (room.getDownHallway () == null) {
			int endValue = down.isPossibleToCreateHallway (positionDown, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (endValue);
				directions.Add (down);
				positions.Add (positionDown);
				lengths.Add (length);
			}
		}
		if (room.getRightHallway () == null) {
			IDirection right = RightDirection.getInstance (rnd);
			int endValue = right.isPossibleToCreateHallway (positionRight, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (endValue);
				directions.Add (right);
				positions.Add (positionRight);
				lengths.Add (length);
			}
		}
		if (room.getLeftHallway () == null) {
			IDirection left = LeftDirection.getInstance (rnd);
			int endValue = left.isPossibleToCreateHallway (positionLeft, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				directions.Add (left);
				lengths.Add (length);
				endNumbers.Add (endValue);
				positions.Add (positionLeft);
			}
		}
		return directions.Count > 0;
	}

	/// <summary>
	/// Succeeds whenever the start cell is empty and never checks minRoom. Along each axis it looks
	/// from maxRoom - 1 inward and takes the farthest empty cell it meets, without testing the
	/// cells in between. With maxRoom 8, an occupied cell at +7 and an empty one at +6 give a reach
	/// of 6. Width and height sum the opposite reaches, and roomPosition is the bottom left corner.
	/// </summary>
	public override bool isPossibleToCreateRoom (Vector2Int position, out Vector2Int roomPosition, out int width, out int height,  ICollisionNet collisionNet, int wallWidth, int hallwayWidth, int minRoom, int maxRoom)
	{
		roomPosition = null;
		width = 0;
		height = 0;
		if (collisionNet.isEmpty (position.getX (), position.getY ())) {
			int right = 0;
			for (int i = maxRoom - 1; i > 0; i--) {
				if (collisionNet.isEmpty (position.getX () + i, position.getY ())) {
					right = i;
					break;
				}
			}
			int left = 0;
			for (int i = maxRoom - 1; i > 0; i--) {
				if (collisionNet.isEmpty (position.getX () - i, position.getY ())) {
					left = i;
					break;
				}
			}
			int up = 0;
			for (int i = maxRoom - 1; i > 0; i--) {
				if (collisionNet.isEmpty (position.getX (), position.getY () + i)) {
					up = i;
					break;
				}
			}
			int down = 0;
			for (int i = maxRoom - 1; i > 0; i--) {
				if (collisionNet.isEmpty (position.getX (), position.getY () - i)) {
					down = i;
					break;
				}
			}
			width = left + right;
			height = up + down;
			roomPosition = new Vector2Int(position.getX () - left, position.getY () - down);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Draws an offset from roomPosition and then a size of at least minSize, whose upper bound
	/// shrinks by the offset so offset plus size stays within maxWidth and maxHeight. With maxWidth
	/// 10 and minSize 4 the x offset lies between 0 and 6, and an offset of 2 lets the width range
	/// from 4 to 8.
	/// </summary>
	public override IRoomContainer createRoom (Vector2Int agentPosition, Vector2Int roomPosition, int maxWidth, int maxHeight, int minSize, int agentID, int wallWidth, int hallwayWidth)
	{
		int up;
		int down;
		int steps;
        IDirection.getLengthsByWWandHW(wallWidth, hallwayWidth, out up, out down, out steps);
		Vector2Int leftUpPosition = new Vector2Int (rnd.getRandomInt (0, maxWidth - minSize), rnd.getRandomInt (0, maxHeight - minSize)); //CEZ ROOM COORDINATES
		Vector2Int size = new Vector2Int (rnd.getRandomInt (minSize, maxWidth - leftUpPosition.getX ()), rnd.getRandomInt (minSize, maxHeight - leftUpPosition.getY ()));
		return RoomContainerFactory.createRoom (new Vector2Int (roomPosition.getX () + leftUpPosition.getX (), roomPosition.getY () + leftUpPosition.getY ()), size.getX (), size.getY (), agentID);
	}

	public override string getTypeInfo ()
	{
		return "NO_DIRECTION";
	}

	/// <summary>
	/// Checks all four slots and keeps a hallway only when its start direction is that side's
	/// singleton. Rooms and end directions are added pairwise.
	/// </summary>
	public override bool findExistingRooms (IRoomContainer room, out List<IRoomContainer> rooms, out List<IDirection> directions)
	{
		rooms = new List<IRoomContainer> ();
		directions = new List<IDirection> ();
		IHallwayContainer right = room.getRightHallway ();
		IHallwayContainer up = room.getUpHallway ();
		IHallwayContainer down = room.getDownHallway ();
		IHallwayContainer left = room.getLeftHallway ();
		if (left != null && left.getStartDirection () == LeftDirection.getInstance (rnd)) {
			directions.Add (left.getEndDirection ());
			rooms.Add (left.getOppositeRoom (room));
		}
		if (right != null && right.getStartDirection () == RightDirection.getInstance (rnd)) {
			directions.Add (right.getEndDirection ());
			rooms.Add (right.getOppositeRoom (room));
		}
		if (up != null && up.getStartDirection () == UpDirection.getInstance (rnd)) {
			directions.Add (up.getEndDirection ());
			rooms.Add (up.getOppositeRoom (room));
		}
		if (down != null && down.getStartDirection () == DownDirection.getInstance (rnd)) {
			directions.Add (down.getEndDirection ());
			rooms.Add (down.getOppositeRoom (room));
		}
		return rooms.Count > 0;
	}

	/// <summary>
	/// Pairs the right key of the room being left with the left key of the room being entered, and
	/// skips a null room.
	/// </summary>
	public override bool getRequiredKeys (IRoomContainer lastRoom, IRoomContainer room, out List<IKeyContainer> doorKeyIDs)
	{
		doorKeyIDs = new List<IKeyContainer>();
		IKeyContainer key;
		if (lastRoom != null) {
			if ((key = lastRoom.getRightKeyHallway()) != null) {
				doorKeyIDs.Add (key);
			}
		}
		if ( room != null) {
			if ((key = room.getLeftKeyHallway()) != null) {
				doorKeyIDs.Add (key);
			}
		}
		return doorKeyIDs.Count > 0;
	}

	/// <summary>
	/// Gives the column one past a hallway of this length toward larger x.
	/// </summary>
	public override Vector2Int getCollisionPoint (Vector2Int position, int length)
	{
		return new Vector2Int (position.getX () + length + 1, position.getY ());
	}

	/// <summary>
	/// Marks end minus start columns from the start point, over wholeLength rows starting
	/// lengthDown below the row. For a hallway from moveDirection both points match, so the width
	/// is 0.
	/// </summary>
	public override void setHallwayToCollisionNet (Vector2Int startPoint, Vector2Int endPoint, int lengthUp, int lengthDown, int wholeLength, ICollisionNet collisionNet, int setNumber)
	{
		int x = startPoint.getX ();
		int y = startPoint.getY () - lengthDown;
		int width = endPoint.getX () - startPoint.getX ();
		int height = wholeLength;
		collisionNet.setArea (x, y, width, height, setNumber);
	}

	public override void setHallwayByDirectionOutComing (IRoomContainer room, IHallwayContainer hallway)
	{
		room.setRightHallway (hallway);
	}

	public override void setHallwayByDirectionInComing (IRoomContainer room, IHallwayContainer hallway)
	{
		room.setLeftHallway (hallway);
	}

	public override void setKeyDoorByDirectionInComing (IRoomContainer room, IKeyContainer key)
	{
		DebugInfo.error ("SHOULD NOT BE CALLED IT S NOT IMPLEMENTED");
		room.setLeftKeyHallway (key);
	}

	public override List<IWallDefinition> getWalls (IHallwayContainer hallway, int wallWidth, int hallwayWidth)
	{
		DebugInfo.error ("SHOULD NOT BE CALLED IT S NOT IMPLEMENTED");
		return null;
	}

	public override List<IWallDefinition> getWalls (IHallwayContainer hallway, Vector2Int startPoint, Vector2Int endPoint, int wallWidth, int hallwayWidth,
		IDirection lastDirection, IDirection nextDirection)
	{
		DebugInfo.error ("SHOULD NOT BE CALLED IT S NOT IMPLEMENTED");
		return null;
	}

	/// <summary>
	/// Both outputs are always -1.
	/// </summary>
	public override void findLocks (int agentID, IRoomContainer room, out int firstLock, out int numberOfLocks)
	{
		firstLock = -1;
		numberOfLocks = -1;
	}

	public override bool isVertical ()
	{
		return false;
	}

	public static void clear ()
	{
		noDirection = null;
	}
}
