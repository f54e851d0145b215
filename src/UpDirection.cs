/*
 * Singleton direction for hallways and rooms that grow toward increasing Y on the collision grid.
 * It scans the collision net to measure how far a hallway can run upward and what lies beyond, and
 * lists the directions a hallway or room can continue in. It grows the largest empty room above a
 * point, builds upward hallway containers, walls and door positions, and maps up and down hallways
 * and keys onto rooms. Outgoing upward hallways become a room's up hallway, and incoming ones
 * become its down hallway.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpDirection : IDirection {
	private static UpDirection upDirection;

	private UpDirection(ILevelPRNG rnd) : base(rnd) {
	}

	/// <summary>
	/// The rnd argument only matters on first creation; later calls return the same instance with
	/// its original generator until clear() resets it.
	/// </summary>
	public static IDirection getInstance(ILevelPRNG rnd) {
		if (upDirection == null) {
			upDirection = new UpDirection(rnd);
		}
		return upDirection;
	}

	/// <summary>
	/// An incoming upward hallway is stored as the room's down hallway, so that side is what is
	/// checked.
	/// </summary>
	public override bool isHallwayByDirectionIn(IRoomContainer room) {
		return !(room.getDownHallway() == null);
	}

	/// <summary>
	/// A hallway of length n covers n cells, so the end is n-1 above the start, and the position
	/// object is moved to that end. Example: start (4,10) with length 5 gives end (4,14), and
	/// position becomes (4,14).
	/// </summary>
	public override IHallwayContainer moveDirection(ref Vector2Int position, int length, int wallWidth, int hallwayWidth) {
		Vector2Int startPosition = new Vector2Int(position.getX(), position.getY());
		Vector2Int endPosition = new Vector2Int(position.getX(), position.getY() + length - 1);
		position.setY(position.getY() + length - 1);
		return new StraightHallwayContainer(startPosition, endPosition, wallWidth, hallwayWidth, this);
	}

	public override Vector2Int getDoorPosition(Vector2Int position, int length, int hallwayWidth) {
		return new Vector2Int(position.getX() - hallwayWidth / 2, position.getY() + length);
	}

	/// <summary>
	/// Tries left, then right, then straight up from the same point. A direction is kept only if
	/// its free run reaches MIN_SHIFT_LENGTH, and the three output lists stay index-aligned.
	/// </summary>
	public override bool findAllPossibleDirections(out List<IDirection> possibleDirections, out List<int> lengths, Vector2Int position, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth) {
		int length;
		ILevelPRNG rnd = this.getUsedRandomGenerator();
		possibleDirections = new List<IDirection>();
		lengths = new List<int>();
		endNumbers = new List<int>();
		IDirection left = LeftDirection.getInstance(rnd);
		int endNumber = left.isPossibleToCreateHallway(position, out length, collisionNet, wallWidth, hallwayWidth);
		if (length >= IDirection.MIN_SHIFT_LENGTH) {
			possibleDirections.Add(left);
			lengths.Add(length);
			endNumbers.Add(endNumber);
		}
		IDirection right = RightDirection.getInstance(rnd);
		endNumber = right.isPossibleToCreateHallway(position, out length, collisionNet, wallWidth, hallwayWidth);
		if (length >= IDirection.MIN_SHIFT_LENGTH) {
			possibleDirections.Add(right);
			lengths.Add(length);
			endNumbers.Add(endNumber);
		}
		endNumber = this.isPossibleToCreateHallway(position, out length, collisionNet, wallWidth, hallwayWidth);
		if (length >= IDirection.MIN_SHIFT_LENGTH) {
			endNumbers.Add(endNumber);
			possibleDirections.Add(this);
			lengths.Add(length);
		}
		return possibleDirections.Count > 0;
	}

	/// <summary>
	/// Scans upward row by row over a strip hlength cells wide, starting wlengthr left of
	/// position.x. The first blocked row j sets length to j-1; if no row is blocked, length stays
	/// MAX_SHIFT_LENGTH. The row just past the run is then inspected. The first cell there that is
	/// neither room nor empty has its net value returned. Otherwise ROOM is returned only when
	/// every cell is room, else EMPTY. Example: first blocked row 3 gives length 2 and row 3 is
	/// inspected.
	/// </summary>
	public override int isPossibleToCreateHallway(Vector2Int position, out int length, ICollisionNet collisionNet, int wallWidth, int hallwayWidth) {
		length = IDirection.MAX_SHIFT_LENGTH;
		int wlengthl;
		int wlengthr;
		int hlength;
		getLengthsByWWandHW(wallWidth, hallwayWidth, out wlengthl, out wlengthr, out hlength);
		int startPositionX = position.getX() - wlengthr;
		bool collision = false;
		for (int j = 0; j <= IDirection.MAX_SHIFT_LENGTH && !collision; j++) {
			for (int i = 0; i < hlength; i++) {
				if (!collisionNet.isEmpty(startPositionX + i, position.getY() + j)) {
					length = j - 1;
					collision = true;
					break;
				}
			}
		}
		bool wr = true;
		int len = length + 1;
		for (int i = 0; i < hlength; i++) {
			if (!collisionNet.isRoom(startPositionX + i, position.getY() + len)) {
				if (!collisionNet.isEmpty(startPositionX + i, position.getY() + len)) {
					return collisionNet.getData(startPositionX + i, position.getY() + len);
				} else {
					wr = false;
				}
			}
		}
		return (wr ? ICollisionNet.ROOM : ICollisionNet.EMPTY);
	}

	/// <summary>
	/// Checks the right, up and left sides, skipping any side that already has a hallway. Each
	/// probe cell lies just outside that side at its integer midpoint. Example: a room at (10,20)
	/// of width 6 and height 4 gives right (16,22), up (13,24) and left (9,22). The outputs are
	/// index-aligned in right, up, left order.
	/// </summary>
	public override bool getPossibleDirectionsFromRoom(IRoomContainer room, out List<IDirection> directions, out List<int> lengths, out List<Vector2Int> positions, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth) {
		directions = new List<IDirection>();
		positions = new List<Vector2Int>();
		lengths = new List<int>();
		endNumbers = new List<int>();
		Vector2Int roomPosition = room.getPosition();
		int width = room.getWidth();
		int height = room.getHeight();
		Vector2Int checkRRight = new Vector2Int(roomPosition.getX() + width, roomPosition.getY() + height / 2);
		Vector2Int checkRLeft = new Vector2Int(roomPosition.getX() - 1, roomPosition.getY() + height / 2);
		Vector2Int checkRUp = new Vector2Int(roomPosition.getX() + width / 2, roomPosition.getY() + height);
		IDirection right = RightDirection.getInstance(this.getUsedRandomGenerator());
		IDirection left = LeftDirection.getInstance(this.getUsedRandomGenerator());
		int length;
		if (room.getRightHallway() == null) {
			int endNumber = right.isPossibleToCreateHallway(checkRRight, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add(endNumber);
				directions.Add(right);
				positions.Add(checkRRight);
				lengths.Add(length);
			}
		}
		if (room.getUpHallway() == null) {
			int endNumber = this.isPossibleToCreateHallway(checkRUp, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add(endNumber);
				directions.Add(this);
				positions.Add(checkRUp);
				lengths.Add(length);
			}
		}
		if (room.getLeftHallway() == null) {
			int endNumber = left.isPossibleToCreateHallway(checkRLeft, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= IDirection.MIN_SHIFT_LENGTH) {
				endNumbers.Add(endNumber);
				directions.Add(left);
				positions.Add(checkRLeft);
				lengths.Add(length);
			}
		}
		return directions.Count > 0;
	}

	/// <summary>
	/// Grows a room above position. The collision net must first report an empty area of size
	/// hlength at the cell one row above the strip's left end. Each pass then tries to raise the
	/// top one row and widen by one column on a side. A side stops for good at its first blocked
	/// cell. Success needs both sizes to be at least minRoom.
	/// </summary>
	public override bool isPossibleToCreateRoom(Vector2Int position, out Vector2Int roomPosition, out int width, out int height, ICollisionNet collisionNet, int wallWidth, int hallwayWidth, int minRoom, int maxRoom) {
		height = 0;
		width = 0;
		roomPosition = null;
		int wlengthl;
		int wlengthr;
		int hlength;
		getLengthsByWWandHW(wallWidth, hallwayWidth, out wlengthl, out wlengthr, out hlength);
		int startPositionX = position.getX() - wlengthr;
		Vector2Int startRoomPoisiton = new Vector2Int(startPositionX, position.getY() + 1);
		if (!collisionNet.isAreaEmpty(startRoomPoisiton, hlength)) {
			return false;
		}
		int leftX = startPositionX;
		int bottomY = position.getY() + 1;
		width = hlength;
		height = hlength;
		bool addLeft = true;
		bool addRight = true;
		bool addTop = true;   // start with the top side
		bool overStep = true;   // it is needed to change the side to left-right
		// Width and height start at hlength, so if hlength already reaches maxRoom no growth
		// happens.
		while ((addLeft || addTop || addRight) && (height < maxRoom && width < maxRoom)) {
			int rightX = leftX + width;
			int topY = bottomY + height;
			int tmpLeftX = leftX;
			int tmpBottomY = bottomY;
			if (addTop) {
				for (int i = 0; i < width; i++) {
					if (!collisionNet.isEmpty(tmpLeftX + i, topY)) {
						addTop = false;
						break;
					}
				}
				if (addTop) {
					height++;
				}
			}
			// overStep flips every pass, so with both sides open the passes alternate left
			// (overStep true) then right. Once one side is closed, every pass tries the other
			// side.
			if (addRight && !overStep || (addRight && !addLeft)) {
				for (int i = 0; i < height; i++) {
					if (!collisionNet.isEmpty(rightX, tmpBottomY + i)) {
						addRight = false;
						break;
					}
				}
				if (addRight) {
					width++;
				}
			} else if ((addLeft && overStep) || (!addRight && addLeft)) {
				for (int i = 0; i < height; i++) {
					if (!collisionNet.isEmpty(tmpLeftX - 1, tmpBottomY + i)) {
						addLeft = false;
						break;
					}
				}
				if (addLeft) {
					width++;
					leftX--;
				}
			}
			overStep = !overStep;
		}
		// leftX may have moved left while bottomY stays one row above position; roomPosition is
		// set even when the size check fails.
		roomPosition = new Vector2Int(leftX, bottomY);
		return (width >= minRoom && height >= minRoom);
	}

	/// <summary>
	/// Draws a random width left of the agent, bounded by wlengthr and the free space left of the
	/// agent. It draws a width right of the agent, bounded by wlengthl and the room of maxWidth,
	/// and a height from hlength to maxHeight. The +1 adds the agent's own column. Example:
	/// widthLeft 2 and widthRight 3 around agent x 10 give a room at x 8 that is 6 wide, one row
	/// above the agent.
	/// </summary>
	public override IRoomContainer createRoom(Vector2Int agentPosition, Vector2Int roomPosition, int maxWidth, int maxHeight, int minSize, int agentID, int wallWidth, int hallwayWidth) {
		int wlengthl;
		int wlengthr;
		int hlength;
		getLengthsByWWandHW(wallWidth, hallwayWidth, out wlengthl, out wlengthr, out hlength);
		int freeWidthLeft = agentPosition.getX() - roomPosition.getX();
		int wr = roomPosition.getX() + maxWidth - 1 - agentPosition.getX();
		int widthLeft = rnd.getRandomInt(wlengthr, freeWidthLeft);
		int widthRight = rnd.getRandomInt(wlengthl, wr);
		int height = rnd.getRandomInt(hlength, maxHeight);
		return RoomContainerFactory.createRoom(new Vector2Int(agentPosition.getX() - widthLeft, agentPosition.getY() + 1), widthRight + widthLeft + 1, height, agentID);
	}

	public override string getTypeInfo() {
		return "UP_DIRECTION";
	}

	/// <summary>
	/// A side's hallway counts only when its start direction is that side's direction. Its end
	/// direction and the room at its far end are collected in matching order: right, left, up. The
	/// down side is not examined.
	/// </summary>
	public override bool findExistingRooms(IRoomContainer room, out List<IRoomContainer> rooms, out List<IDirection> directions) {
		rooms = new List<IRoomContainer>();
		directions = new List<IDirection>();
		IHallwayContainer rightHallway = room.getRightHallway();
		IHallwayContainer leftHallway = room.getLeftHallway();
		IHallwayContainer upHallway = room.getUpHallway();
		if (rightHallway != null && rightHallway.getStartDirection() == RightDirection.getInstance(rnd)) {
			directions.Add(rightHallway.getEndDirection());
			rooms.Add(rightHallway.getOppositeRoom(room));
		}
		if (leftHallway != null && leftHallway.getStartDirection() == LeftDirection.getInstance(rnd)) {
			directions.Add(leftHallway.getEndDirection());
			rooms.Add(leftHallway.getOppositeRoom(room));
		}
		if (upHallway != null && upHallway.getStartDirection() == this) {
			directions.Add(upHallway.getEndDirection());
			rooms.Add(upHallway.getOppositeRoom(room));
		}
		return (rooms.Count > 0);
	}

	/// <summary>
	/// Gathers keys on the door crossed going up: lastRoom's up-side key and room's down-side key.
	/// Either room may be null.
	/// </summary>
	public override bool getRequiredKeys(IRoomContainer lastRoom, IRoomContainer room, out List<IKeyContainer> doorKeyIDs) {
		doorKeyIDs = new List<IKeyContainer>();
		IKeyContainer key;

		if (lastRoom != null && (key = lastRoom.getUpKeyHallway()) != null) {
			doorKeyIDs.Add(key);
		}

		if (room != null && (key = room.getDownKeyHallway()) != null) {
			doorKeyIDs.Add(key);
		}

		return doorKeyIDs.Count > 0;
	}

	/// <summary>
	/// The cell just past a run of length cells that starts one row above position; (5,8) with
	/// length 3 gives (5,12).
	/// </summary>
	public override Vector2Int getCollisionPoint(Vector2Int position, int length) {
		return new Vector2Int(position.getX(), position.getY() + 1 + length);
	}

	/// <summary>
	/// Marks a rectangle wholeLength wide starting lengthDown cells left of the start x. It covers
	/// every row from start to end inclusive, hence the +1.
	/// </summary>
	public override void setHallwayToCollisionNet(Vector2Int startPoint, Vector2Int endPoint, int lengthUp, int lengthDown, int wholeLength, ICollisionNet collisionNet, int setNumber) {
		int x = startPoint.getX() - lengthDown;
		int y = startPoint.getY();
		int width = wholeLength;
		int height = endPoint.getY() - startPoint.getY();
		collisionNet.setArea(x, y, width, height + 1, setNumber);
	}

	/// <summary>
	/// Outgoing hallways go on the room's up side and incoming ones on its down side, where
	/// isHallwayByDirectionIn looks for them.
	/// </summary>
	public override void setHallwayByDirectionOutComing(IRoomContainer room, IHallwayContainer hallway) {
		room.setUpHallway(hallway);
	}

	public override void setHallwayByDirectionInComing(IRoomContainer room, IHallwayContainer hallway) {
		room.setDownHallway(hallway);
	}

	public override void setKeyDoorByDirectionInComing(IRoomContainer room, IKeyContainer key) {
		room.setDownKeyHallway(key);
	}

	/// <summary>
	/// The two walls sit wallWidth left of the start x and at start x + hallwayWidth. Each is as
	/// tall as the hallway's inclusive Y span, and only the first lists Side.Right.
	/// </summary>
	public override List<IWallDefinition> getWalls(IHallwayContainer hallway, int wallWidth, int hallwayWidth) {
		List<IWallDefinition> result = new List<IWallDefinition>();
		result.Add(new WallDefiniton(new Vector2(hallway.getStartPoint().getX() - wallWidth, hallway.getStartPoint().getY()), wallWidth, hallway.getEndPoint().getY() + 1 - hallway.getStartPoint().getY(), new IWallDefinition.Side[]{IWallDefinition.Side.Right}, hallway));
		result.Add(new WallDefiniton(new Vector2(hallway.getStartPoint().getX() + hallwayWidth, hallway.getStartPoint().getY()), wallWidth, hallway.getEndPoint().getY() + 1 - hallway.getStartPoint().getY(), new IWallDefinition.Side[1], hallway));
		return result;
	}

	/// <summary>
	/// Places the two side walls around the segment's centre x. The wall at leftPosition starts wr
	/// = hallwayWidth/2 + wallWidth to the left, and the wall at rightPosition starts wl =
	/// (hallwayWidth+1)/2 to the right; hallwayWidth 3 with wallWidth 1 gives wl 2 and wr 2. The
	/// wall at leftPosition takes rightLength and the one at rightPosition takes leftLength.
	/// </summary>
	public override List<IWallDefinition> getWalls(IHallwayContainer hallway, Vector2Int startPoint, Vector2Int endPoint, int wallWidth, int hallwayWidth, IDirection lastDirection, IDirection nextDirection) {
		Vector2 leftPosition = Vector2.zero;
		Vector2 rightPosition = Vector2.zero;
		int rightLength = (endPoint.getY() - startPoint.getY() + 1);
		int leftLength = (endPoint.getY() - startPoint.getY() + 1);
		int wl = (hallwayWidth + 1) / 2;
		int wr = hallwayWidth / 2 + wallWidth;
		List<IWallDefinition> result = new List<IWallDefinition>();
		// A null or upward previous direction means a straight start: both walls begin at the
		// start row with the full inclusive span.
		if (lastDirection == null || lastDirection.GetType() == typeof(UpDirection)) {
			leftPosition = new Vector2(startPoint.getX() - wr, startPoint.getY());
			rightPosition = new Vector2(startPoint.getX() + wl, startPoint.getY());
			leftLength = (endPoint.getY() - startPoint.getY() + 1);
			rightLength = (endPoint.getY() - startPoint.getY() + 1);
		} else if (lastDirection.GetType() == typeof(RightDirection)) {
			leftPosition = new Vector2(startPoint.getX() - wr, startPoint.getY() + wl + wallWidth);
			rightPosition = new Vector2(startPoint.getX() + wl, startPoint.getY() - wr + wallWidth);
			rightLength = (endPoint.getY() - startPoint.getY() + 1) - (wl + wallWidth);
			leftLength = (endPoint.getY() - startPoint.getY() + 1) + (wr - wallWidth);
		} else if (lastDirection.GetType() == typeof(LeftDirection)) {
			leftPosition = new Vector2(startPoint.getX() - wr, startPoint.getY() - wr + wallWidth);
			rightPosition = new Vector2(startPoint.getX() + wl, startPoint.getY() + wl + wallWidth);
			rightLength = (endPoint.getY() - startPoint.getY() + 1) + (wr - wallWidth);
			leftLength = (endPoint.getY() - startPoint.getY() + 1) - (wl + wallWidth);
		}

		// Going on up shortens both walls by wallWidth. Turning right lengthens the wall at
		// leftPosition by wl and shortens the wall at rightPosition by wr, and turning left does
		// the reverse.
		if (nextDirection != null) {
			if (nextDirection.GetType() == typeof(UpDirection)) {
				rightLength -= wallWidth;
				leftLength -= wallWidth;
			} else if (nextDirection.GetType() == typeof(RightDirection)) {
				rightLength += wl;
				leftLength -= wr;
			} else if (nextDirection.GetType() == typeof(LeftDirection)) {
				rightLength -= wr;
				leftLength += wl;
			}
		}

		result.Add(new WallDefiniton(leftPosition, wallWidth, rightLength, new IWallDefinition.Side[]{IWallDefinition.Side.Right}, hallway));
		result.Add(new WallDefiniton(rightPosition, wallWidth, leftLength, new IWallDefinition.Side[1], hallway));
		return result;
	}

	/// <summary>
	/// A room owned by agentID reports no locks. Otherwise it counts the key on the room's own up
	/// side and the key on the down side of the room beyond its up hallway. firstLock keeps the
	/// last key found, so the far room's key wins when both exist.
	/// </summary>
	public override void findLocks(int agentID, IRoomContainer room, out int firstLock, out int numberOfLocks) {
		numberOfLocks = 0;
		firstLock = -1;
		if (room.getAgentID() == agentID) {
			firstLock = -1;
			numberOfLocks = 0;
			return;
		}
        if (room.getUpKeyHallway() != null) {
			numberOfLocks++;
			firstLock = room.getUpKeyHallway().getKeyID();
		}

		// A room with no up hallway has no lock beyond it.
		IKeyContainer down = room.getUpHallway() == null ? null : room.getUpHallway().getOppositeRoom(room).getDownKeyHallway();
		if (down != null) {
			numberOfLocks++;
			firstLock = down.getKeyID();
		}
	}

	public override bool isVertical() {
		return true;
	}

	/// <summary>
	/// Drops the singleton so the next getInstance builds a new one with the generator it is given.
	/// </summary>
	public static void clear() {
		upDirection = null;
	}
}
