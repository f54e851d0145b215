/*
 * Plans hallways and rooms that extend toward larger x, starting either from a point or from an
 * existing room. It records what it builds in a shared collision grid and in the rooms' hallway
 * and key slots. One shared instance is handed out by getInstance, and other code compares
 * directions by reference. The probing methods (findAllPossibleDirections,
 * getPossibleDirectionsFromRoom, isPossibleToCreateHallway, isPossibleToCreateRoom) only read the
 * collision grid and return candidates in parallel lists. moveDirection, createRoom and
 * setHallwayToCollisionNet produce hallways and rooms and mark the grid. getWalls,
 * findExistingRooms, getRequiredKeys and findLocks read the finished layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class RightDirection : IDirection {
	/// <summary>
	/// Shared instance. It is null until the first getInstance call and becomes null again after
	/// clear.
	/// </summary>
	private static RightDirection rightDirection;
	private RightDirection(ILevelPRNG rnd) : base(rnd) {
	}
	/// <summary>
	/// Builds the instance on the first call only. Later calls return it and ignore rnd, so it
	/// keeps the generator that was passed first since the last clear.
	/// </summary>
	public static IDirection getInstance(ILevelPRNG rnd) {
		if( rightDirection == null ) {
			rightDirection = new RightDirection(rnd);
		}
		return rightDirection;
	}
	/// <summary>
	/// A hallway running toward larger x enters its target room through that room's left side, so
	/// only the left slot is checked.
	/// </summary>
	public override bool isHallwayByDirectionIn(IRoomContainer room) {
		return room.getLeftHallway() != null;
	}
	/// <summary>
	/// Produces a straight hallway covering length columns, counting the start column, and moves
	/// position by reference to the last column; y is unchanged. Example: position (10,5) with
	/// length 4 gives start (10,5), end (13,5), and leaves position at (13,5).
	/// </summary>
	public override IHallwayContainer moveDirection(ref Vector2Int position, int length, int wallWidth, int hallwayWidth) {
		Vector2Int startPoint = new Vector2Int ( position.getX(), position.getY() );
		Vector2Int endPoint = new Vector2Int ( position.getX() + length - 1, position.getY() );
		if (DebugInfo.isDebug() ) {
			DebugInfo.normal ("startPosition: [" + startPoint.getX() + "," + startPoint.getY() + "]");
			DebugInfo.normal ("endPosition: [" + endPoint.getX() + "," + endPoint.getY() + "]");
		}
		position.setX( position.getX() + length - 1 );
		return new StraightHallwayContainer (startPoint, endPoint, wallWidth, hallwayWidth, this);
	}
	/// <summary>
	/// The door sits one column past the hallway and is shifted down by half the hallway width,
	/// rounded down by integer division. With hallwayWidth 3 and y 5, the door y is 4.
	/// </summary>
	public override Vector2Int getDoorPosition(Vector2Int position, int length, int hallwayWidth) {
		return new Vector2Int (position.getX() + length, position.getY() - hallwayWidth / 2);
	}
	/// <summary>
	/// Tries up, down and straight on from position, never back to the left. The three out lists
	/// are parallel: index k of each describes the same candidate. A candidate is kept only when
	/// its free length reaches MIN_SHIFT_LENGTH. Returns false with empty lists when none qualify.
	/// </summary>
	public override bool findAllPossibleDirections(out List<IDirection> possibleDirections, out List<int> lengths, Vector2Int position, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth) {
		int dirLength;
		int endNumber;
		ILevelPRNG rnd = getUsedRandomGenerator();
		possibleDirections = new List<IDirection> ();
		lengths = new List<int> ();
		endNumbers = new List<int> ();
		IDirection up = UpDirection.getInstance (rnd);
		endNumber = up.isPossibleToCreateHallway (position, out dirLength, collisionNet, wallWidth, hallwayWidth);
		if ( dirLength >= IDirection.MIN_SHIFT_LENGTH ) {
			endNumbers.Add (endNumber);
			possibleDirections.Add (up);
			lengths.Add (dirLength);
		}
		IDirection down = DownDirection.getInstance (rnd);
		endNumber = down.isPossibleToCreateHallway (position, out dirLength, collisionNet, wallWidth, hallwayWidth);
		if ( dirLength >= IDirection.MIN_SHIFT_LENGTH ) {
			endNumbers.Add (endNumber);
			possibleDirections.Add (down);
			lengths.Add (dirLength);
		}
		// Straight on uses this instance's own probe.
		endNumber = isPossibleToCreateHallway (position, out dirLength, collisionNet, wallWidth, hallwayWidth);
		if ( dirLength >= IDirection.MIN_SHIFT_LENGTH ) {
			endNumbers.Add ( endNumber );
			possibleDirections.Add ( this );
			lengths.Add (dirLength);
		}
		return possibleDirections.Count > 0;
	}
	/// <summary>
	/// Measures how far a band hn cells tall, starting wn cells below position, can run to the
	/// right, and reports what stops it. length becomes the offset of the last free column. If
	/// offset 5 is the first column with any occupied cell, length is 4. If offset 0 is already
	/// occupied, length is -1. If nothing blocks up to MAX_SHIFT_LENGTH, length stays at that
	/// maximum.
	/// </summary>
	public override int isPossibleToCreateHallway(Vector2Int position, out int length, ICollisionNet collisionNet, int wallWidth, int hallwayWidth) {
		length = IDirection.MAX_SHIFT_LENGTH;
		int un = wallWidth, wn = wallWidth, hn;
		// The starting values given to un and wn are overwritten here, since all three are out
		// parameters.
		IDirection.getLengthsByWWandHW (wallWidth, hallwayWidth, out un, out wn, out hn);
		int startPositionDown = position.getY() - wn;
		bool blocked = false;
		// Column offsets run from 0 to MAX_SHIFT_LENGTH inclusive. The blocked flag ends the outer
		// loop after the inner break fires.
		for (int i = 0; i <= IDirection.MAX_SHIFT_LENGTH && !blocked; ++i) {
			for (int j = 0; j < hn; ++j) {
				if (!collisionNet.isEmpty (position.getX () + i, startPositionDown + j)) {
					length = i - 1;
					blocked = true;
					break;
				}
			}
		}
		bool wasRoom = true;
		// This is the column just beyond the free run: the first blocked one, or MAX_SHIFT_LENGTH
		// + 1 when nothing blocked.
		int stopColumn = length + 1;
		for (int i = 0; i < hn; ++i) {
			// A cell that is neither room nor empty makes the method return that cell's stored
			// value at once. An empty cell only clears wasRoom, and the scan goes on.
			if (!collisionNet.isRoom (position.getX () + stopColumn, startPositionDown + i)) {
				if (!collisionNet.isEmpty (position.getX () + stopColumn, startPositionDown + i)) {
					return collisionNet.getData (position.getX () + stopColumn, startPositionDown + i);
				}
				wasRoom = false;
			}
		}
		if ( wasRoom && DebugInfo.isDebug() )
		{
			DebugInfo.error("IS POSSIBLE CONNECT ROOM RIGHT: positionDown: " + startPositionDown + ",positionUp: " + (hn + startPositionDown - 1)
				+ "\npositionDown(value): " + collisionNet.getData (position.getX () + stopColumn, startPositionDown)
				+ "\npositionUp(value): " + collisionNet.getData (position.getX () + stopColumn, hn + startPositionDown - 1) + "\n");
		}
		// ROOM means every one of the hn cells in the stop column belongs to a room, so the
		// hallway could join that room. Otherwise the result is EMPTY.
		return wasRoom ? ICollisionNet.ROOM : ICollisionNet.EMPTY;
	}
	/// <summary>
	/// Lists the exits a room can still grow from: its top, bottom and right sides, each only if
	/// that side has no hallway yet. The four out lists are parallel by index, and each candidate
	/// needs a free length of at least MIN_SHIFT_LENGTH.
	/// </summary>
	public override bool getPossibleDirectionsFromRoom(IRoomContainer room, out List<IDirection> directions, out List<int> lengths, out List<Vector2Int> positions, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth) {
		directions = new List<IDirection> ();
		positions = new List<Vector2Int> ();
		lengths = new List<int> ();
		endNumbers = new List<int>();
		Vector2Int position = room.getPosition ();
		int width = room.getWidth ();
		int height = room.getHeight ();
		// Exit points sit just outside the room at the middle of each side. Example: a room at
		// (0,0) with width 10 and height 6 gives up (5,6), right (10,3) and down (5,-1).
		Vector2Int pointUp = new Vector2Int ( position.getX() + width / 2, position.getY() + height );
		Vector2Int pointRight = new Vector2Int ( position.getX() + width, position.getY() + height / 2 );
		Vector2Int pointDown = new Vector2Int ( position.getX() + width / 2, position.getY() - 1 );
		IDirection directionUp = UpDirection.getInstance ( getUsedRandomGenerator() );
		IDirection directionDown = DownDirection.getInstance ( getUsedRandomGenerator() );
		int length, checkNumber;
		if (room.getUpHallway () == null)
		{
			checkNumber = directionUp.isPossibleToCreateHallway (pointUp, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (checkNumber);
				directions.Add (directionUp);
				positions.Add(pointUp);
				lengths.Add (length);
			}
		}
		if (room.getDownHallway () == null) {
			checkNumber = directionDown.isPossibleToCreateHallway (pointDown, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (checkNumber);
				directions.Add (directionDown);
				positions.Add (pointDown);
				lengths.Add (length);
			}
		}
		if (room.getRightHallway () == null) {
			checkNumber = isPossibleToCreateHallway (pointRight, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add (checkNumber);
				directions.Add (this);
				positions.Add (pointRight);
				lengths.Add (length);
			}
		}
		return directions.Count > 0;
	}
	/// <summary>
	/// Grows a room to the right of position. It starts from an hn by hn square whose left edge is
	/// one column right of position and whose lower edge lies wn below it. Each pass tries to add a
	/// column on the right, then a row on top or bottom, alternating through the right flag. Once
	/// top or bottom is blocked, the other is tried every pass. Growth stops when no side can grow
	/// or either size reaches maxRoom.
	/// </summary>
	public override bool isPossibleToCreateRoom(Vector2Int position, out Vector2Int roomPosition, out int width, out int height, ICollisionNet collisionNet, int wallWidth, int hallwayWidth, int minRoom, int maxRoom) {
		height = 0;
		width = 0;
		roomPosition = null;
		int un, wn, hn;
		IDirection.getLengthsByWWandHW (wallWidth, hallwayWidth, out un, out wn, out hn);
		int startPositionDown = position.getY() - wn;
		Vector2Int startPosition = new Vector2Int ( position.getX() + 1, startPositionDown );
		// Returns false, with roomPosition still null, when the starting square is not free.
		if ( !collisionNet.isAreaEmpty ( startPosition, hn ) ) {
			return false;
		}
		int roomPositionX = position.getX () + 1;
		DebugInfo.normal ("roomPositionX: " + roomPositionX);
		int roomPositionY = startPositionDown;
		width = hn;
		height = hn;
		bool wasDownLine = true;
		bool wasUpLine = true;
		bool wasRightRow = true;
		bool right = true;
		// Example with every cell free, hn 3 and maxRoom 5: pass one makes width 4 and, by the
		// top, height 4. Pass two makes width 5 and, by the bottom, height 5, moving roomPositionY
		// down by one. The loop then ends.
		while ( ( wasUpLine || wasDownLine || wasRightRow ) && ( height < maxRoom && width < maxRoom ) ) {
			int downY = roomPositionY;
			int upY = roomPositionY + height;
			// rightX uses the width from before this pass, while the row checks below use the
			// width as just widened. This way a newly added column is included in those checks.
			int rightX = roomPositionX + width;
			if (wasRightRow) {
				for (int i = 0; i < height; ++i) {
					if ( !collisionNet.isEmpty ( rightX, downY + i) ) {
						wasRightRow = false;
						break;
					}
				}
				if ( wasRightRow ) {
					++width;
				}
			}
			if ( wasUpLine && right || wasUpLine && !wasDownLine ) {	//up
				for (int j = 0; j < width; ++j ) {
					if ( !collisionNet.isEmpty ( roomPositionX + j, upY ) ) {
						wasUpLine = false;
						break;
					}
				}
				if ( wasUpLine ) {
					++height;
				}
			} else if ( wasDownLine && !right || !wasUpLine && wasDownLine ) {
				for ( int j = 0; j < width; ++j ) {
					if ( !collisionNet.isEmpty( roomPositionX + j, downY - 1 ) ) {
						wasDownLine = false;
						break;
					}
				}
				if ( wasDownLine ) {
					++height;
					// Growing downward moves the lower edge, so the stored bottom y drops with
					// each added row.
					--roomPositionY;
				}
			}
			right = !right;
		}
		roomPosition = new Vector2Int ( roomPositionX, roomPositionY );
		// Succeeds only if both sides reach minRoom; roomPosition is set either way.
		return width >= minRoom && height >= minRoom;
	}
	/// <summary>
	/// Picks a random room whose left edge is one column right of the agent. upHeight and
	/// downHeight have lower bounds un and wn. Their upper bounds come from how far maxHeight,
	/// measured from roomPosition, reaches above and below the agent. The room height adds one for
	/// the agent's own row. Example: agent y 10, roomPosition y 6 and maxHeight 9 give distDown 4
	/// and distUp 4.
	/// </summary>
	public override IRoomContainer createRoom(Vector2Int agentPosition, Vector2Int roomPosition, int maxWidth, int maxHeight, int minSize, int agentID, int wallWidth, int hallwayWidth) {
		int un, wn, hn;
		IDirection.getLengthsByWWandHW (wallWidth, hallwayWidth, out un, out wn, out hn);
		int distDown = agentPosition.getY() - roomPosition.getY();
		int distUp = roomPosition.getY() + maxHeight - 1 - agentPosition.getY();
		int upHeight = rnd.getRandomInt (un, distUp);
		int downHeight = rnd.getRandomInt (wn, distDown);
		int width = rnd.getRandomInt (hn, maxWidth);
		return RoomContainerFactory.createRoom ( new Vector2Int( agentPosition.getX() + 1, agentPosition.getY() - downHeight ),  width, upHeight+downHeight+1, agentID);
	}
	public override string getTypeInfo() {
		return "RIGHT_DIRECTION";
	}
	/// <summary>
	/// Collects rooms reached through this room's right, up and down hallways. Only hallways whose
	/// start direction is that side's shared instance are counted. The two out lists are parallel,
	/// and the direction listed is the hallway's end direction.
	/// </summary>
	public override bool findExistingRooms(IRoomContainer room, out List<IRoomContainer> rooms, out List<IDirection> directions) {
		rooms = new List<IRoomContainer> ();
		directions = new List<IDirection> ();
		IHallwayContainer right = room.getRightHallway ();
		IHallwayContainer up = room.getUpHallway ();
		IHallwayContainer down = room.getDownHallway ();
		// Reference equality works here because each direction is a single shared object.
		if (right != null && right.getStartDirection() == this) {
			directions.Add (right.getEndDirection());
			rooms.Add (right.getOppositeRoom (room) );
		}
		if (up != null && up.getStartDirection() == UpDirection.getInstance(rnd)) {
			directions.Add (up.getEndDirection());
			rooms.Add (up.getOppositeRoom (room) );
		}
		if ( down != null && down.getStartDirection() == DownDirection.getInstance(rnd) ) {
			directions.Add (down.getEndDirection());
			rooms.Add (down.getOppositeRoom (room) );
		}
		return rooms.Count > 0;
	}
	/// <summary>
	/// A rightward passage can be locked at either end: on the right side of the room it leaves, or
	/// on the left side of the room it enters. Either room may be null, and the list holds at most
	/// two keys.
	/// </summary>
	public override bool getRequiredKeys(IRoomContainer lastRoom, IRoomContainer room, out List<IKeyContainer> doorKeyIDs) {
		doorKeyIDs = new List<IKeyContainer> ();
		IKeyContainer key;
		if (lastRoom != null) {
			if ((key = lastRoom.getRightKeyHallway () ) != null) {
				doorKeyIDs.Add (key);
			}
		}
		if ( room != null) {
			if ((key = room.getLeftKeyHallway () ) != null ) {
				doorKeyIDs.Add (key);
			}
		}
		return doorKeyIDs.Count > 0;
	}
	/// <summary>
	/// Gives the point one column past the hallway's last free column. With x 10 and length 4 the
	/// point is (15, y).
	/// </summary>
	public override Vector2Int getCollisionPoint(Vector2Int position, int length) {
		return new Vector2Int ( position.getX() + length + 1, position.getY() );
	}
	/// <summary>
	/// Marks a rectangle starting at the start x and lengthDown below the start y. It spans the x
	/// range inclusively and is wholeLength cells tall. Example: start (10,5), end (13,5),
	/// lengthDown 1 and wholeLength 3 fill x 10 to 13 and y 4 to 6.
	/// </summary>
	public override void setHallwayToCollisionNet(Vector2Int startPoint, Vector2Int endPoint, int lengthUp, int lengthDown, int wholeLength, ICollisionNet collisionNet, int setNumber) {
		int sx, sy, w, h;
		sx = startPoint.getX ();
		sy = startPoint.getY() - lengthDown;
		w = (endPoint.getX() - startPoint.getX());
		h = wholeLength;
		collisionNet.setArea (sx, sy, w + 1, h, setNumber);
	}
	/// <summary>
	/// An outgoing rightward hallway occupies the right slot of the room it leaves; an incoming one
	/// occupies the left slot of the room it reaches.
	/// </summary>
	public override void setHallwayByDirectionOutComing(IRoomContainer room, IHallwayContainer hallway) {
		room.setRightHallway (hallway);
	}
	public override void setHallwayByDirectionInComing(IRoomContainer room, IHallwayContainer hallway) {
		room.setLeftHallway (hallway);
	}
	public override void setKeyDoorByDirectionInComing(IRoomContainer room, IKeyContainer key) {
		room.setLeftKeyHallway ( key);
	}
	/// <summary>
	/// Two walls run the whole hallway, including both end columns. One is wallWidth thick just
	/// below the start y and tagged Up. The other starts hallwayWidth above the start y and is
	/// tagged Down.
	/// </summary>
	public override List<IWallDefinition> getWalls(IHallwayContainer hallway, int wallWidth, int hallwayWidth) {
		List<IWallDefinition> walls = new List<IWallDefinition> ();
		walls.Add ( new WallDefiniton ( new Vector2 (hallway.getStartPoint ().getX (), hallway.getStartPoint ().getY () - wallWidth),
			1 + hallway.getEndPoint ().getX () - hallway.getStartPoint ().getX (), wallWidth, new IWallDefinition.Side[]{IWallDefinition.Side.Up}, hallway) );
		walls.Add ( new WallDefiniton ( new Vector2 (hallway.getStartPoint ().getX (), hallway.getStartPoint ().getY () + hallwayWidth),
			1 + hallway.getEndPoint ().getX () - hallway.getStartPoint ().getX (), wallWidth, new IWallDefinition.Side[]{IWallDefinition.Side.Down}, hallway) );
		return walls;
	}
	/// <summary>
	/// Builds the two side walls of one straight piece, trimming or extending each end to meet the
	/// walls of the pieces before and after. pointLeft and dw2 describe the wall below the centre
	/// line; pointRight and dw1 describe the wall above it. Types are compared, not instances.
	/// Example: hallwayWidth 3 and wallWidth 1 give hw1 2 and hw2 2. From (10,5) to (19,5) after a
	/// straight start, the walls begin at (10,3) and (10,7), each 10 long.
	/// </summary>
	public override List<IWallDefinition> getWalls(IHallwayContainer hallway, Vector2Int startPoint, Vector2Int endPoint, int wallWidth, int hallwayWidth, IDirection lastDirection, IDirection nextDirection) {
		Vector2 pointLeft = Vector2.zero;
		Vector2 pointRight = Vector2.zero;
		int hw1 = ( hallwayWidth + 1 ) / 2;
		int hw2 = hallwayWidth/2 + wallWidth;
		float dw1 = ( endPoint.getX() - startPoint.getX() + 1);
		float dw2 = dw1;
		// With no previous piece, or a straight continuation, both walls start at the start
		// column.
		if (lastDirection == null || lastDirection.GetType () == typeof(RightDirection)) {
			pointLeft = new Vector2 (startPoint.getX (), startPoint.getY () - hw2);
			pointRight = new Vector2 (startPoint.getX (), startPoint.getY () + hw1);
		} else if ( lastDirection.GetType () == typeof(UpDirection) ) {
			pointLeft = new Vector2 (startPoint.getX () + hw1 + wallWidth, startPoint.getY () - hw2);
			pointRight = new Vector2 (startPoint.getX () - hw2 +wallWidth, startPoint.getY () + hw1);
			dw1 += hw2 - wallWidth;	//pravy horni
			dw2 -= hw1 + wallWidth;	//levy dolni
		} else if ( lastDirection.GetType () == typeof(DownDirection) ) {
			pointLeft = new Vector2 (startPoint.getX () - hw2 + wallWidth, startPoint.getY () - hw2);
			pointRight = new Vector2 (startPoint.getX () + hw1 + wallWidth, startPoint.getY () + hw1);
			dw1 -= hw1 + wallWidth;
			dw2 += hw2 - wallWidth;
		}
		// The next piece adjusts the far ends. Going straight on shortens both walls by wallWidth.
		// A turn up shortens the upper wall by hw2 and lengthens the lower by hw1. A turn down
		// lengthens the upper wall by hw1 and shortens the lower by hw2.
		if (nextDirection != null) {
			if (nextDirection.GetType () == typeof(RightDirection)) {
				dw1 -= wallWidth;
				dw2 -= wallWidth;
			} else if (nextDirection.GetType () == typeof(UpDirection)) {
				dw1 -= hw2;
				dw2 += hw1;
			} else if (nextDirection.GetType () == typeof(DownDirection)) {
				dw1 += hw1;
				dw2 -= hw2;
			}
		}
		List<IWallDefinition> walls = new List<IWallDefinition> ();
		walls.Add ( new WallDefiniton ( pointLeft, dw2, wallWidth, new IWallDefinition.Side[]{IWallDefinition.Side.Up}, hallway) );
		walls.Add ( new WallDefiniton ( pointRight, dw1, wallWidth, new IWallDefinition.Side[]{IWallDefinition.Side.Down}, hallway) );
		return walls;
	}
	/// <summary>
	/// Counts locked doors on the passage leaving this room to the right, for an agent that does
	/// not own the room; the owner sees none. The room's right key and the far room's left key each
	/// add one. firstLock takes the last key found, so when both exist it holds the far room's key
	/// ID.
	/// </summary>
	public override void findLocks(int agentID, IRoomContainer room,out int firstLock, out int numberOfLocks) {
		numberOfLocks = 0;
		firstLock = -1;
		if ( room.getAgentID() == agentID ) {
			firstLock = -1;
			numberOfLocks = 0;
			return;
		}
		if ( room.getRightKeyHallway () != null ) {
			numberOfLocks += 1;
			firstLock = room.getRightKeyHallway ().getKeyID ();
		}
		// A room with no right hallway has no lock beyond it.
		IKeyContainer key = room.getRightHallway () == null ? null : room.getRightHallway ().getOppositeRoom(room).getLeftKeyHallway ();
		if (key != null ) {
			numberOfLocks += 1;
			firstLock = key.getKeyID ();
		}
	}
	public override bool isVertical() {
		return true;
	}
	/// <summary>
	/// After a reset, getInstance builds a new object. Reference checks such as those in
	/// findExistingRooms then match only hallways made with the new object.
	/// </summary>
	public static void clear() {
		rightDirection = null;
	}
}
