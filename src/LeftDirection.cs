/*
 * Implements the leftward direction for level layout. It scans the shared collision net for free
 * columns toward smaller x, lays straight hallways there and grows rooms outward from a hallway
 * end. It also turns hallway points into wall rectangles and looks up the keys and locks on left
 * and right sides. Sibling directions are fetched through their getInstance singletons, so
 * hallways store and compare directions by reference. The probing methods fill parallel lists in
 * which one index describes one candidate. The hallway geometry methods treat the columns from the
 * end point to the start point as an inclusive span.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeftDirection : IDirection {

	private static LeftDirection leftDirection;

	private LeftDirection(ILevelPRNG rnd) : base (rnd) { }

	/// <summary>
	/// Only the generator passed on the first call is stored; later calls return the same object
	/// and ignore their argument until clear is called.
	/// </summary>
	public static IDirection getInstance (ILevelPRNG rnd)
	{
		if (leftDirection == null) {
			leftDirection = new LeftDirection (rnd);
		}
		return leftDirection;
	}
		
	/// <summary>
	/// A leftward hallway reaches its target room through that room's right side, matching
	/// setHallwayByDirectionInComing.
	/// </summary>
	public override bool isHallwayByDirectionIn (IRoomContainer room)
	{
		return room.getRightHallway () != null;
	}

	//        ><><    kde position je poziciu zostro (to znamena ak radsej x+1-length)
	public override IHallwayContainer moveDirection (ref Vector2Int position, int length, int wallWidth, int hallwayWidth)
	{
		// Both ends are inclusive: from x = 10 with length 4 the hallway covers columns 7 to 10,
		// and the caller's position object is moved to x = 7, the far end.
		Vector2Int startPoint = new Vector2Int (position.getX(), position.getY());
		Vector2Int endPoint = new Vector2Int (position.getX() - length + 1, position.getY());
		position.setX (position.getX () - length + 1);
		return new StraightHallwayContainer (startPoint, endPoint, wallWidth, hallwayWidth, this);
	}

	/// <summary>
	/// The door lies one column past a hallway of this length and is shifted down by half the width
	/// using integer division: from (10, 5) with length 4 and width 3 it is at (6, 4).
	/// </summary>
	public override Vector2Int getDoorPosition (Vector2Int position, int length, int hallwayWidth)
	{
		return new Vector2Int (position.getX () - length, position.getY () - hallwayWidth / 2);
	}

	/// <summary>
	/// Probes up, down and straight on from one point, never back to the right. A heading is kept
	/// only when its free length reaches MIN_SHIFT_LENGTH, and its direction, length and end code
	/// are appended together so the lists stay index aligned.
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
			possibleDirections.Add (up);
			lengths.Add (value);
			endNumbers.Add (endValue);
		}
		IDirection down = DownDirection.getInstance(rnd);
		endValue = down.isPossibleToCreateHallway (position, out value, collisionNet, wallWidth, hallwayWidth);
		if (value >= IDirection.MIN_SHIFT_LENGTH) {
			possibleDirections.Add (down);
			lengths.Add (value);
			endNumbers.Add (endValue);
		}
		endValue = isPossibleToCreateHallway (position, out value, collisionNet, wallWidth, hallwayWidth);
		if (value >= IDirection.MIN_SHIFT_LENGTH) {
			endNumbers.Add (endValue);
			possibleDirections.Add (this);
			lengths.Add (value);
		}
		return possibleDirections.Count > 0;
	}

	//        <><<    kde position je pozicia prveho policka v pathe
	public override int isPossibleToCreateHallway (Vector2Int position, out int length, ICollisionNet collisionNet, int wallWidth, int hallwayWidth)
	{
		// Length stays MAX_SHIFT_LENGTH when no occupied cell is met. Each column is checked over
		// a band steps cells tall that starts down rows below position; both values come from
		// getLengthsByWWandHW.
		length = IDirection.MAX_SHIFT_LENGTH;
		int up;
		int down;
		int steps;
        IDirection.getLengthsByWWandHW(wallWidth, hallwayWidth, out up, out down, out steps);
		int positionDown = position.getY() - down;
		bool blocked = false;
		// Walks columns leftward from position itself (i = 0). The first column holding an
		// occupied cell sets length to the number of free columns before it, so a blocked first
		// column gives -1. From x = 20, a first hit at x = 15 gives length 4.
		for (int i = 0; i <= IDirection.MAX_SHIFT_LENGTH && !blocked; i++) {
			for (int j = 0; j < steps; j++) {
				if (!collisionNet.isEmpty (position.getX () - i, positionDown + j)) {
					length = i - 1;
					blocked = true;
					break;
				}
			}
		}
		bool isRoomCandidate = true;
		int stopColumn = length + 1;
        for (int i = 0; i < steps; i++) {
			// Classifies the first blocked column, or the column just past the scan, which is the
			// column getCollisionPoint returns. The first cell that is neither room nor empty
			// returns its stored value at once. Any empty cell rules out a room, so ROOM is
			// returned only when every cell is room.
			if (!collisionNet.isRoom (position.getX () - stopColumn, positionDown + i)) {
				if (!collisionNet.isEmpty (position.getX () - stopColumn, positionDown + i)) {
					return collisionNet.getData (position.getX () - stopColumn, positionDown + i);
				} else {
					isRoomCandidate = false;
				}
			}
		}
		if (isRoomCandidate && DebugInfo.isDebug()) {
			DebugInfo.error ("IS POSSIBLE CONNECT ROOM LEFT: positionDown: " + positionDown + ",positionUp: " + (steps + positionDown - 1)
				+ "\npositionDown(value): " + collisionNet.getData (position.getX () - stopColumn, positionDown)
				+ "\npositionUp(value): " + collisionNet.getData (position.getX () - stopColumn, steps + positionDown - 1) + "\n");
		}
		return isRoomCandidate ? ICollisionNet.ROOM : ICollisionNet.EMPTY;
	}

	/// <summary>
	/// Offers new exits from an existing room upward, downward and to the left, skipping any side
	/// whose hallway slot is filled. The right side is never offered. Each candidate's start point
	/// is added to positions at the same index.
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
		// Exit points lie one cell outside the room at the middle of each side: a room at (10, 20)
		// that is 6 wide and 4 tall gives up (13, 24), left (9, 22) and down (13, 19).
		Vector2Int positionUp = new Vector2Int (position.getX () + width / 2, position.getY () + height);
		Vector2Int positionLeft = new Vector2Int (position.getX () - 1, position.getY () + height / 2);
		Vector2Int positionDown = new Vector2Int (position.getX () + width / 2, position.getY () - 1);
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
		if (room.getLeftHallway () == null) {
			int endValue = isPossibleToCreateHallway (positionLeft, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (endValue);
				directions.Add (this);
				positions.Add (positionLeft);
				lengths.Add (length);
			}
		}
		return directions.Count > 0;
	}

	/// <summary>
	/// Grows a room leftward from a seed square steps cells on a side that ends in the column just
	/// left of position. It returns false with zero sizes and a null position if the net reports
	/// the seed area as not empty. Otherwise it returns true only when both sides reach minRoom,
	/// with roomPosition as the bottom left corner.
	/// </summary>
	public override bool isPossibleToCreateRoom (Vector2Int position, out Vector2Int roomPosition, out int width, out int height,  ICollisionNet collisionNet, int wallWidth, int hallwayWidth, int minRoom, int maxRoom)
	{
		height = 0;
		width = 0;
		roomPosition = null;
		int up;
		int down;
		int steps;
        IDirection.getLengthsByWWandHW(wallWidth, hallwayWidth, out up, out down, out steps);
		int positionDown = position.getY() - down;
		Vector2Int roomStartPosition = new Vector2Int (position.getX () - steps, positionDown);
		if (!collisionNet.isAreaEmpty (roomStartPosition, steps)) {
			return false;
		}
		int leftRoomX = position.getX () - steps;
		int downRoomY = positionDown;
		width = steps;
		height = steps;
		bool toLeft = true;
		bool toUp = true;
		bool toDown = true;
		bool growUp = true;
		// Each pass adds at most one column and one row, so neither side passes maxRoom. Growth
		// ends earlier once left, up and down are all blocked, since a blocked side is never
		// retried.
		while ((toLeft || toUp || toDown) && (height < maxRoom && width < maxRoom)) {
			int posDown = downRoomY;
			// posUp is downRoomY + height, the row directly above the top row.
			int posUp = downRoomY + height;
			int posLeft = leftRoomX;
			// The new column is tested against the height before this pass's vertical growth.
			if (toLeft) {
				for (int i = 0; i < height; i++) {
					if (!collisionNet.isEmpty (posLeft - 1, posDown + i)) {
						toLeft = false;
						break;
					}
				}
				if (toLeft) {
					width++;
					leftRoomX--;
					posLeft--;
				}
			}
			// && binds tighter than ||, so the room grows up when up is open and either this is an
			// upward turn or down is blocked, and the else branch mirrors that for down. growUp
			// flips every pass, so the room alternates while both sides are open. When one side is
			// blocked, the other side takes every pass. Row tests use the already widened width.
			if (toUp && growUp || toUp && !toDown) {
				for (int i = 0; i < width; i++) {
					if (!collisionNet.isEmpty (leftRoomX + i, posUp)) {
						toUp = false;
						break;
					}
				}
				if (toUp) {
					height++;
				}
			} else if (toDown && !growUp || !toUp && toDown) {
				for (int i = 0; i < width; i++) {
					if (!collisionNet.isEmpty (leftRoomX + i, posDown - 1)) {
						toDown = false;
						break;
					}
				}
				if (toDown) {
					height++;
					downRoomY--;
				}
			}
			growUp = !growUp;
		}
		roomPosition = new Vector2Int (leftRoomX, downRoomY);
		return width >= minRoom && height >= minRoom;
	}

	/// <summary>
	/// Sizes a random room whose rows reach randomUp above and randomDown below the agent's row.
	/// Its left x is the agent's x minus the random width.
	/// </summary>
	public override IRoomContainer createRoom (Vector2Int agentPosition, Vector2Int roomPosition, int maxWidth, int maxHeight, int minSize, int agentID, int wallWidth, int hallwayWidth)
	{
		int up;
		int down;
		int steps;
        IDirection.getLengthsByWWandHW(wallWidth, hallwayWidth, out up, out down, out steps);
		// These are the rows left below and above the agent inside a maxHeight tall area starting
		// at roomPosition. With agent y 12, room y 8 and maxHeight 9 both are 4, and randomUp 2
		// with randomDown 3 gives height 6 and a bottom row of 9.
		int maxDown = agentPosition.getY() - roomPosition.getY();
		int maxUp = roomPosition.getY() + maxHeight - 1 - agentPosition.getY();
		int randomUp = rnd.getRandomInt (up, maxUp);
		int randomDown = rnd.getRandomInt (down, maxDown);
		int randomWidth = rnd.getRandomInt (steps, maxWidth);
		int height = randomUp + randomDown + 1;
		return RoomContainerFactory.createRoom (new Vector2Int (agentPosition.getX () - randomWidth, agentPosition.getY () - randomDown), randomWidth, height, agentID);
	}

	public override string getTypeInfo ()
	{
		return "LEFT_DIRECTION";
	}

	/// <summary>
	/// Uses only the left, up and down hallways whose recorded start direction is that side's
	/// singleton. Reference equality works because each direction has one shared instance. Rooms
	/// and end directions are added pairwise.
	/// </summary>
	public override bool findExistingRooms (IRoomContainer room, out List<IRoomContainer> rooms, out List<IDirection> directions)
	{
		rooms = new List<IRoomContainer> ();
		directions = new List<IDirection> ();
		IHallwayContainer left = room.getLeftHallway ();
		IHallwayContainer up = room.getUpHallway ();
		IHallwayContainer down = room.getDownHallway ();
		if (left != null && left.getStartDirection () == this) {
			directions.Add (left.getEndDirection ());
			rooms.Add (left.getOppositeRoom (room));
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
	/// Collects the left key of the room being left and the right key of the room being entered; a
	/// null room is skipped.
	/// </summary>
	public override bool getRequiredKeys (IRoomContainer lastRoom, IRoomContainer room, out List<IKeyContainer> doorKeyIDs)
	{
		doorKeyIDs = new List<IKeyContainer>();
		IKeyContainer key;
		if (lastRoom != null) {
			if ((key = lastRoom.getLeftKeyHallway()) != null) {
				doorKeyIDs.Add (key);
			}
		}
		if ( room != null) {
			if ((key = room.getRightKeyHallway()) != null) {
				doorKeyIDs.Add (key);
			}
		}
		return doorKeyIDs.Count > 0;
	}

	/// <summary>
	/// From x = 20 with length 4 this gives x = 15, the column isPossibleToCreateHallway inspects
	/// after its scan.
	/// </summary>
	public override Vector2Int getCollisionPoint (Vector2Int position, int length)
	{
		return new Vector2Int (position.getX () - 1 - length, position.getY ());
	}

	/// <summary>
	/// The rectangle starts at the end point, the leftmost column, and spans start minus end plus
	/// one columns. It covers wholeLength rows starting lengthDown below the row, so x 10 down to 7
	/// marks four columns from 7.
	/// </summary>
	public override void setHallwayToCollisionNet (Vector2Int startPoint, Vector2Int endPoint, int lengthUp, int lengthDown, int wholeLength, ICollisionNet collisionNet, int setNumber)
	{
		int x = endPoint.getX ();
		int y = endPoint.getY () - lengthDown;
		int width = startPoint.getX () - endPoint.getX ();
		int height = wholeLength;
		collisionNet.setArea (x, y, width+1, height, setNumber);
	}

	public override void setHallwayByDirectionOutComing (IRoomContainer room, IHallwayContainer hallway)
	{
		room.setLeftHallway (hallway);
	}

	public override void setHallwayByDirectionInComing (IRoomContainer room, IHallwayContainer hallway)
	{
		room.setRightHallway (hallway);
	}

	public override void setKeyDoorByDirectionInComing (IRoomContainer room, IKeyContainer key)
	{
		room.setRightKeyHallway (key);
	}

	/// <summary>
	/// Both walls run the inclusive hallway length from the end point's column. One lies wallWidth
	/// rows below the row and one starts hallwayWidth rows above it.
	/// </summary>
	public override List<IWallDefinition> getWalls (IHallwayContainer hallway, int wallWidth, int hallwayWidth)
	{
		List<IWallDefinition> list = new List<IWallDefinition> ();
		list.Add(new WallDefiniton(new Vector2(hallway.getEndPoint().getX(), hallway.getEndPoint().getY() - wallWidth), 
			1 + hallway.getStartPoint().getX() - hallway.getEndPoint().getX(), wallWidth, 
			new IWallDefinition.Side[]{ IWallDefinition.Side.Up }, hallway));
			list.Add(new WallDefiniton(new Vector2(hallway.getEndPoint().getX(), hallway.getEndPoint().getY() + hallwayWidth), 
				1 + hallway.getStartPoint().getX() - hallway.getEndPoint().getX(), wallWidth, 
				new IWallDefinition.Side[]{ IWallDefinition.Side.Down }, hallway));
		return list;
	}

	public override List<IWallDefinition> getWalls (IHallwayContainer hallway, Vector2Int startPoint, Vector2Int endPoint,
		int wallWidth, int hallwayWidth, IDirection lastDirection, IDirection nextDirection)
	{
		Vector2 positionUp = Vector2.zero;
		Vector2 positionDown = Vector2.zero;
		float horWallSizeDown = startPoint.getX() - endPoint.getX() + 1;
		float horWallSizeUp = startPoint.getX() - endPoint.getX() + 1;
		
		List<IWallDefinition> walls = new List<IWallDefinition> ();
		// down is half the width rounded up, and up is half rounded down plus the wall width. With
		// hallwayWidth 3 and wallWidth 1 both are 2, so a null or left next direction puts the
		// walls at rows y - 2 and y + 2.
		int down = (hallwayWidth + 1) / 2;
		int up = hallwayWidth / 2 + wallWidth;
		// Type checks are exact, and a null lastDirection keeps the full span. With span 6, up 2,
		// down 2 and wallWidth 1 after an UpDirection piece, the down wall becomes 7 and the up
		// wall 3.
		if (lastDirection != null) {
			if (lastDirection.GetType () == typeof(LeftDirection)) {
				horWallSizeDown -= wallWidth;
				horWallSizeUp -= wallWidth;
			} else if (lastDirection.GetType () == typeof(UpDirection)) {
				horWallSizeDown += down - wallWidth;
				horWallSizeUp -= up + wallWidth;
			} else if (lastDirection.GetType () == typeof(DownDirection)) {
				horWallSizeDown -= up + wallWidth;
				horWallSizeUp += down - wallWidth;
			}
		}
		if (nextDirection == null) {
			positionUp = new Vector2(endPoint.getX (), endPoint.getY () - up);
			positionDown = new Vector2(endPoint.getX (), endPoint.getY () + down);
		} else if (nextDirection.GetType () == typeof(LeftDirection)) {
			positionUp = new Vector2(endPoint.getX (), endPoint.getY () - up);
			positionDown = new Vector2(endPoint.getX (), endPoint.getY () + down);
		} else if (nextDirection.GetType () == typeof(UpDirection)) {
			positionUp = new Vector2(endPoint.getX () - up, endPoint.getY () - up);
			positionDown = new Vector2(endPoint.getX () + down, endPoint.getY () + down);
			horWallSizeDown -= down;
			horWallSizeUp += up;
		} else if (nextDirection.GetType () == typeof(DownDirection)) {
			positionUp = new Vector2(endPoint.getX () + down, endPoint.getY () - up);
			positionDown = new Vector2(endPoint.getX () - up, endPoint.getY () + down);
			horWallSizeDown += up;
			horWallSizeUp -= down;
		}
		walls.Add(new WallDefiniton (positionUp, horWallSizeUp, wallWidth,new IWallDefinition.Side[] { IWallDefinition.Side.Up }, hallway));
		walls.Add(new WallDefiniton (positionDown, horWallSizeDown, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Down }, hallway));
		return walls;
	}

	/// <summary>
	/// Counts locks for an agent leaving this room to the left. The count is zero when the room is
	/// the agent's own. Otherwise it is one for this room's left key plus one for the right key of
	/// the room across its left hallway.
	/// </summary>
	public override void findLocks (int agentID, IRoomContainer room, out int firstLock, out int numberOfLocks)
	{
		numberOfLocks = 0;
		firstLock = -1;
		if (room.getAgentID () == agentID) {
			firstLock = -1;
			numberOfLocks = 0;
			return;
		}
		if (room.getLeftKeyHallway () != null) {
			numberOfLocks++;
			firstLock = room.getLeftKeyHallway ().getKeyID ();
		}
		// A room with no left hallway has no lock beyond it.
		IKeyContainer key = room.getLeftHallway () == null ? null : room.getLeftHallway ().getOppositeRoom (room).getRightKeyHallway ();
		// With both keys present, firstLock ends as the far room's key ID and the count is 2; with
		// none it stays -1.
		if (key != null) {
			numberOfLocks++;
			firstLock = key.getKeyID ();
		}
	}

	public override bool isVertical ()
	{
		return true;
	}

	/// <summary>
	/// The next getInstance then builds a fresh instance with the generator it receives.
	/// </summary>
	public static void clear ()
	{
		leftDirection = null;
	}
}
