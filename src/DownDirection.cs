/*
 * Implements movement downward, toward smaller y, as one shared instance. It probes a collision
 * grid to measure how far a hallway can run down from a point or which sides of a room are free.
 * It also grows and creates rooms below a point, marks hallways in the grid, and builds the two
 * wall strips beside a vertical hallway, adjusted by the neighbouring segments' directions. Left
 * and right peers come from their own getInstance with this instance's generator, and methods
 * offering several options return parallel lists whose equal indices belong together.
 */
using modernhall;
using System.Collections.Generic;
using UnityEngine;

public class DownDirection : IDirection
{
	private static DownDirection downDirection;

	private DownDirection (ILevelPRNG rnd) : base(rnd){
	}

	/// <summary>
	/// The generator only matters on the first call after start or after clear; later calls return
	/// the existing instance and ignore rnd.
	/// </summary>
	public static IDirection getInstance(ILevelPRNG rnd){
		if (downDirection == null)
			downDirection = new DownDirection(rnd);
		return downDirection;
	}

	/// <summary>
	/// A downward hallway enters the target room from above, so the room's up slot is checked.
	/// </summary>
	public override bool isHallwayByDirectionIn(IRoomContainer room){
		return (room.getUpHallway() != null);
	}

	/// <summary>
	/// The hallway covers length rows counting the start row, so y 20 and length 6 give an end at y
	/// 15. position is changed in place to that end row, so the caller's point advances.
	/// </summary>
	public override IHallwayContainer moveDirection(ref Vector2Int position, int length, int wallWidth, int hallwayWidth){
		Vector2Int startPosition = new Vector2Int(position.getX(), position.getY());
		Vector2Int endPosition = new Vector2Int(position.getX(), position.getY() - length + 1);
		position.setY (position.getY() - length +1);

		return new StraightHallwayContainer(startPosition, endPosition, wallWidth, hallwayWidth, this);
	}

	/// <summary>
	/// Example: hallwayWidth 3 moves x left by 1 through integer division; y lies length rows
	/// below.
	/// </summary>
	public override Vector2Int getDoorPosition(Vector2Int position, int length, int hallwayWidth){
		return new Vector2Int(position.getX() - hallwayWidth / 2,position.getY()-length);
	}

	/// <summary>
	/// Tries Left, Right and then Down from the same point; up is never tried. A direction is kept
	/// only if its length reaches MIN_SHIFT_LENGTH, and its entries go to the same index in all
	/// three lists. Returns true when at least one direction was kept.
	/// </summary>
	public override bool findAllPossibleDirections(out List<IDirection> possibleDirections, out List<int> lengths, Vector2Int position, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth){
		int length = 0;
		ILevelPRNG rand = getUsedRandomGenerator();
		possibleDirections = new List<IDirection> ();
		lengths = new List<int> ();
		endNumbers = new List<int>();
		int endCNvalue;
		IDirection directionToTest = LeftDirection.getInstance(rand);
		endCNvalue = directionToTest.isPossibleToCreateHallway(position, out length, collisionNet, wallWidth, hallwayWidth);
		if (length >= MIN_SHIFT_LENGTH) {
			possibleDirections.Add (directionToTest);
			lengths.Add (length);
			endNumbers.Add(endCNvalue);
		}
		directionToTest = RightDirection.getInstance(rand);
		endCNvalue = directionToTest.isPossibleToCreateHallway(position, out length, collisionNet, wallWidth, hallwayWidth);
		if (length >= MIN_SHIFT_LENGTH) {
			possibleDirections.Add (directionToTest);
			lengths.Add (length);
			endNumbers.Add(endCNvalue);
		}
		endCNvalue = isPossibleToCreateHallway(position, out length, collisionNet, wallWidth, hallwayWidth);
		if (length >= MIN_SHIFT_LENGTH){
			endNumbers.Add(endCNvalue);
			possibleDirections.Add (this);
			lengths.Add (length);
		}

		return possibleDirections.Count>0;
	}

	/// <summary>
	/// Scans rows below position across the full width (walls plus hallway). Length becomes the
	/// last fully free row before a blocked one, or MAX_SHIFT_LENGTH if none is blocked. The return
	/// value describes the row just past that length.
	/// </summary>
	public override int isPossibleToCreateHallway(Vector2Int position, out int length, ICollisionNet collisionNet, int wallWidth, int hallwayWidth){
		length = MAX_SHIFT_LENGTH;
		int lengthUp = wallWidth;
		int lengthDown = wallWidth;
		int wholeLength;
		getLengthsByWWandHW(wallWidth,hallwayWidth, out lengthUp, out lengthDown, out wholeLength);

		int startPointX = position.getX()-lengthDown;

		bool blocked = false;
		// Row 0 is the start row itself; a block there gives length -1, below any minimum the
		// callers here accept.
		for (int y = 0; y <= MAX_SHIFT_LENGTH && !blocked; y++) {
			for (int x = 0; x < wholeLength; x++) {
				if ( ! collisionNet.isEmpty(startPointX+x, position.getY()-y)){
					length = y-1;
					blocked = true;
					break;
				}
			}
		}
		bool isRoom = true;
		// Example: a block at row 6 gives length 5, and row 6 is then classified; with no block at
		// all, row 8 is classified.
		int trueY = length+1;
		for (int x = 0; x < wholeLength; x++) {
			if (!collisionNet.isRoom(startPointX + x, position.getY() - trueY)){
				// The first cell that is neither room nor empty ends the scan with its own grid
				// value; otherwise all-room rows give ROOM and rows with any empty cell give
				// EMPTY.
				if (!collisionNet.isEmpty(startPointX + x, position.getY() - trueY))
					return collisionNet.getData(startPointX + x, position.getY() - trueY);
				else
					isRoom = false;
			}
				
		}
		return (isRoom?ICollisionNet.ROOM:ICollisionNet.EMPTY);
	}

	/// <summary>
	/// Probe points lie one cell outside the room, centred with integer halving: a room at (10,10)
	/// sized 6 by 5 gives right (16,12), left (9,12) and down (13,9). Only sides without a hallway
	/// are tried, in the order right, down, left; the up side never is.
	/// </summary>
	public override bool getPossibleDirectionsFromRoom(IRoomContainer room, out List<IDirection> directions, out List<int> lengths, out List<Vector2Int> positions, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth){
		directions = new List<IDirection> ();
		positions = new List<Vector2Int> ();
		lengths = new List<int> ();
		endNumbers = new List<int>();
		Vector2Int vp = room.getPosition();
		int w = room.getWidth();
		int h = room.getHeight();
		Vector2Int rightSide = new Vector2Int(vp.getX()+w,   vp.getY()+h/2);
		Vector2Int leftSide	 = new Vector2Int(vp.getX()-1, vp.getY()+h/2);
		Vector2Int downSide	 = new Vector2Int(vp.getX()+w/2, vp.getY()-1);
		IDirection rightD = RightDirection.getInstance(getUsedRandomGenerator());
		IDirection leftD = LeftDirection.getInstance(getUsedRandomGenerator());
		int length;
		int endCNvalue;

		if (room.getRightHallway() == null) {
			endCNvalue = rightD.isPossibleToCreateHallway(rightSide, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= MIN_SHIFT_LENGTH) {
				endNumbers.Add(endCNvalue);
				directions.Add (rightD);
				positions.Add (rightSide);
				lengths.Add (length);
			}
		}
		if (room.getDownHallway() == null) {
			endCNvalue = isPossibleToCreateHallway(downSide, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= MIN_SHIFT_LENGTH) {
				endNumbers.Add(endCNvalue);
				directions.Add (this);
				positions.Add (downSide);
				lengths.Add (length);
			}
		
		}
		if (room.getLeftHallway() == null) {
			endCNvalue = leftD.isPossibleToCreateHallway(leftSide, out length, collisionNet, wallWidth, hallwayWidth);
			if (length >= MIN_SHIFT_LENGTH) {
				endNumbers.Add(endCNvalue);
				directions.Add (leftD);
				positions.Add (leftSide);
				lengths.Add (length);
			}
		}
		return directions.Count>0;
	}

	/// <summary>
	/// Starts from a full-width empty square just below position and grows it one row downward and one
	/// column sideways per pass, until growth stops or either side reaches maxRoom.
	/// </summary>
	public override bool isPossibleToCreateRoom(Vector2Int position, out Vector2Int roomPosition, out int width, out int height, ICollisionNet collisionNet, int wallWidth, int hallwayWidth, int minRoom, int maxRoom){
		height = 0;
		width = 0;
		roomPosition = null;
		int lengthUp;
		int lengthDown;
		int wholeLength;
		getLengthsByWWandHW(wallWidth, hallwayWidth, out lengthUp, out lengthDown, out wholeLength);
		int startPointX = position.getX()-lengthDown;
		// The seed square is wholeLength on a side with its corner wholeLength rows below
		// position; if it isn't empty, no room is tried.
		Vector2Int initializationPosition = new Vector2Int(startPointX, position.getY() - wholeLength);

		if (!collisionNet.isAreaEmpty (initializationPosition, wholeLength))
			return false;

		int x = startPointX;
		int y = position.getY () - wholeLength;
		width = wholeLength;
		height = wholeLength;
		bool addRight = true;
		bool addDown = true;
		bool addLeft = true;
		bool first = true;

		// Each pass adds at most one row and one column; growth ends when all three sides are
		// blocked or either size reaches maxRoom.
		while ((addRight||addLeft||addDown) && height < maxRoom && width < maxRoom) {
			int tempX = x + width;
			int itX = x;
			int itY = y;
			//Add one row by bottom
			if (addDown) {
				for (int i = 0; i < width; i++) {
					if (!collisionNet.isEmpty (itX + i, itY - 1)) {
						addDown = false;
						break;
					}
				}
				// itY follows y so that the side scan in this same pass includes the new row.
				if (addDown) {
					height++;
					y--;
					itY--;
				}
			}
			//Add one column by left or right
			if ((addRight && !first) || (addRight && !addLeft)) {
				for (int i = 0; i < height; i++) {
					// tempX is the column directly beside the right edge.
					if (!collisionNet.isEmpty(tempX, itY + i)) {
						addRight = false;
						break;
					}
				}
				if (addRight) {
					width++;
				}
			} else if ((addLeft && first) || (!addRight && addLeft)) {
				for (int i = 0; i < height; i++) {
					if (!collisionNet.isEmpty (itX - 1, itY + i)) {
						addLeft = false;
						break;
					}
				}
				if (addLeft) {
					width++;
					// x moves with the new column so that (x, y) stays the bottom-left corner.
					x--;
				}
			}
			first = !first;
		}
		roomPosition = new Vector2Int (x, y);
		// roomPosition, width and height are filled in even when the sizes miss minRoom and false
		// is returned.
		return (width >= minRoom && height >= minRoom);
	}

	/// <summary>
	/// Picks random extents around the agent column: at least lengthDown to the left and lengthUp
	/// to the right, so the hallway and its walls fit; height is at least wholeLength. The +1
	/// counts the agent column itself.
	/// </summary>
	public override IRoomContainer createRoom(Vector2Int agentPosition, Vector2Int roomPosition, int maxWidth, int maxHeight, int minSize, int agentID, int wallWidth, int hallwayWidth){
		int lengthUp, lengthDown, wholeLength;
		getLengthsByWWandHW(wallWidth, hallwayWidth, out lengthUp, out lengthDown, out wholeLength);
		// Example: room x 10, maxWidth 8 and agent x 13 give leftSpace 3 and rightSpace 4.
		int leftSpace = agentPosition.getX () - roomPosition.getX ();
		int rightSpace  = roomPosition.getX () + maxWidth - 1 - agentPosition.getX ();
		int newLeft = rnd.getRandomInt (lengthDown, leftSpace);
		int newRight = rnd.getRandomInt (lengthUp, rightSpace);
		int newHeight = rnd.getRandomInt (wholeLength, maxHeight);
		// The start position lies newHeight rows below the agent and newLeft columns to its left.
		Vector2Int startPosition = new Vector2Int (agentPosition.getX () - newLeft, agentPosition.getY () - newHeight);

		return RoomContainerFactory.createRoom (startPosition, newRight + newLeft + 1, newHeight, agentID);
	}


	public override string getTypeInfo(){
		return "DOWN_DIRECTION";
	}

	/// <summary>
	/// Only hallways whose start direction is the matching singleton are counted, which picks out
	/// hallways leaving this room on that side. For each one, the far room and the hallway's end
	/// direction are added at the same index.
	/// </summary>
	public override bool findExistingRooms(IRoomContainer room, out List<IRoomContainer> rooms, out List<IDirection> directions){
		rooms = new List<IRoomContainer>();
		directions = new List<IDirection>();
		IHallwayContainer right = room.getRightHallway();
		IHallwayContainer left = room.getLeftHallway();
		IHallwayContainer down = room.getDownHallway();
		if(right != null)
			if(right.getStartDirection() == RightDirection.getInstance(rnd)){
				directions.Add(right.getEndDirection());
				rooms.Add(right.getOppositeRoom(room));
			}
		if(left != null)
			if(left.getStartDirection() == LeftDirection.getInstance(rnd)){
				directions.Add(left.getEndDirection());
				rooms.Add(left.getOppositeRoom(room));
			}
		if (down != null)
			if (down.getStartDirection () == this) {
				directions.Add (down.getEndDirection());
				rooms.Add (down.getOppositeRoom (room));
			}
		return rooms.Count>0;
	}

	/// <summary>
	/// Collects the key on lastRoom's down side and the key on room's up side, the two ends of a
	/// downward step; either room may be null.
	/// </summary>
	public override bool getRequiredKeys(IRoomContainer lastRoom, IRoomContainer room, out List<IKeyContainer> doorKeyIDs){
		doorKeyIDs = new List<IKeyContainer> ();
		if (lastRoom != null) {
			IKeyContainer key = lastRoom.getDownKeyHallway ();
			if (key != null)
				doorKeyIDs.Add (key);
		}
		if (room != null) {
			IKeyContainer key = room.getUpKeyHallway ();
			if (key != null)
				doorKeyIDs.Add(key);
		}
		return doorKeyIDs.Count>0;
	}

	/// <summary>
	/// Example: y 20 and length 6 give y 13, one row below getDoorPosition's y - length.
	/// </summary>
	public override Vector2Int getCollisionPoint(Vector2Int position, int length){
		return new Vector2Int (position.getX(), position.getY()-1-length);
	}

	/// <summary>
	/// Marks a block wholeLength wide, starting lengthDown left of the end point and running from
	/// the end row up to the start row inclusive: start y 20 and end y 15 mark 6 rows.
	/// </summary>
	public override void setHallwayToCollisionNet(Vector2Int startPoint, Vector2Int endPoint, int lengthUp, int lengthDown, int wholeLength, ICollisionNet collisionNet, int setNumber){
		int itX = endPoint.getX () - lengthDown;
		int itY = endPoint.getY ();
		int w = wholeLength;
		int h = startPoint.getY()-endPoint.getY();

		collisionNet.setArea (itX, itY, w, h + 1, setNumber);
	}

	/// <summary>
	/// Outgoing hallways fill the origin room's down slot, and incoming ones fill the destination
	/// room's up slot.
	/// </summary>
	public override void setHallwayByDirectionOutComing(IRoomContainer room, IHallwayContainer hallway){
		room.setDownHallway (hallway);
	}

	public override void setHallwayByDirectionInComing(IRoomContainer room, IHallwayContainer hallway){
		room.setUpHallway (hallway);
	}
	public override void setKeyDoorByDirectionInComing(IRoomContainer room, IKeyContainer key){
		room.setUpKeyHallway (key);
	}

	/// <summary>
	/// Both strips run from the end row to the start row inclusive. The left one sits wallWidth
	/// left of endPoint's x and gets Side.Right; the right one starts hallwayWidth to the right and
	/// gets a one-element array holding the Side enum's default value.
	/// </summary>
	public override List<IWallDefinition> getWalls(IHallwayContainer hallway, int wallWidth, int hallwayWidth){
		List<IWallDefinition> walls = new List<IWallDefinition> ();
		walls.Add(new WallDefiniton(new Vector2(hallway.getEndPoint().getX() - wallWidth, hallway.getEndPoint().getY()), wallWidth, hallway.getStartPoint().getY() - hallway.getEndPoint().getY() + 1, new IWallDefinition.Side []{IWallDefinition.Side.Right}, hallway));
		walls.Add(new WallDefiniton(new Vector2(hallway.getEndPoint().getX() + hallwayWidth, hallway.getEndPoint().getY()), wallWidth, hallway.getStartPoint().getY() - hallway.getEndPoint().getY() + 1, new IWallDefinition.Side [1], hallway));
		return walls;
	}

	public override List<IWallDefinition> getWalls(IHallwayContainer hallway, Vector2Int startPoint, Vector2Int endPoint, int wallWidth, int hallwayWidth, IDirection lastDirection, IDirection nextDirection)
	{
		// Both heights start as the inclusive row count, so start y 20 and end y 15 give 6.
		float hallwayHeightLeft = startPoint.getY()-endPoint.getY()+1;
		float hallwayHeightRight = startPoint.getY()-endPoint.getY()+1;
		List<IWallDefinition> walls = new List<IWallDefinition> ();
		Vector2 leftWall = new Vector2(endPoint.getX()-wallWidth, endPoint.getY());
		Vector2 rightWall = new Vector2 (endPoint.getX () + hallwayWidth, endPoint.getY ());
		// Example: hallwayWidth 3 and wallWidth 1 give rightHalfPosition 2 and leftHalfPosition 2;
		// hallwayWidth 4 gives 2 and 3.
		int rightHalfPosition = (hallwayWidth + 1) / 2;
		int leftHalfPosition = hallwayWidth / 2 + wallWidth;

		// lastDirection only changes heights. After Right, hallwayHeightRight loses
		// leftHalfPosition + wallWidth and hallwayHeightLeft gains rightHalfPosition - wallWidth,
		// so with the numbers above 6 becomes 3 and 7; Left swaps the two changes, and null or
		// Down changes nothing.
		if (lastDirection == null || lastDirection.GetType() == typeof(DownDirection)) { }
		else if (lastDirection.GetType() == typeof(RightDirection))
		{
			hallwayHeightRight -= leftHalfPosition + wallWidth;
			hallwayHeightLeft += rightHalfPosition - wallWidth;
		}
		else if (lastDirection.GetType() == typeof(LeftDirection))
		{
			hallwayHeightRight += rightHalfPosition - wallWidth; 
			hallwayHeightLeft -= leftHalfPosition + wallWidth;
		}

		// nextDirection places the strips. With none, both sit on the end row, leftHalfPosition
		// left and rightHalfPosition right of endPoint's x; Down lifts both by wallWidth and
		// shortens both; Right and Left shift them vertically in opposite ways by the half widths
		// and move height from one strip to the other.
		if (nextDirection == null) 
		{
			leftWall = new Vector2(endPoint.getX()-leftHalfPosition, endPoint.getY());
			rightWall = new Vector2 (endPoint.getX () + rightHalfPosition, endPoint.getY ());
		}
		else if (nextDirection.GetType() == typeof(DownDirection))
		{
			leftWall = new Vector2(endPoint.getX()-leftHalfPosition, endPoint.getY()+wallWidth);
			rightWall = new Vector2 (endPoint.getX () + rightHalfPosition, endPoint.getY ()+wallWidth);
			hallwayHeightRight -= wallWidth;
			hallwayHeightLeft -= wallWidth;
		}
		else if (nextDirection.GetType() == typeof(RightDirection))
		{
			leftWall = new Vector2(endPoint.getX()-leftHalfPosition, endPoint.getY()-leftHalfPosition);
			rightWall = new Vector2 (endPoint.getX () + rightHalfPosition, endPoint.getY ()+rightHalfPosition);
			hallwayHeightRight += leftHalfPosition;
			hallwayHeightLeft -= rightHalfPosition;
		}
		else if (nextDirection.GetType() == typeof(LeftDirection))
		{
			leftWall = new Vector2(endPoint.getX()-leftHalfPosition, endPoint.getY()+rightHalfPosition);
			rightWall = new Vector2 (endPoint.getX () + rightHalfPosition, endPoint.getY ()-leftHalfPosition);
			hallwayHeightRight -= rightHalfPosition;
			hallwayHeightLeft += leftHalfPosition;
		}
		// leftWall is paired with hallwayHeightRight and Side.Right, and rightWall with
		// hallwayHeightLeft.
		walls.Add(new WallDefiniton(leftWall, wallWidth, hallwayHeightRight, new IWallDefinition.Side []{IWallDefinition.Side.Right}, hallway));
		walls.Add(new WallDefiniton(rightWall, wallWidth, hallwayHeightLeft, new IWallDefinition.Side [1], hallway));

		return walls;
	}

	/// <summary>
	/// A room owned by agentID has no locks. Otherwise up to two are counted: the key on the room's
	/// down side and the up-side key of the room below. When both exist, firstLock ends as the
	/// second one's ID.
	/// </summary>
	public override void findLocks(int agentID, IRoomContainer room, out int firstLock, out int numberOfLocks){
		numberOfLocks = 0;
		firstLock = -1;
		if (room.getAgentID () == agentID) {
			firstLock = -1;
			numberOfLocks = 0;
			return;
		}

		if (room.getDownKeyHallway () != null) {
			numberOfLocks++;
			firstLock = room.getDownKeyHallway ().getKeyID ();
		}
		// A room with no down hallway has no lock beyond it.
		IKeyContainer key = room.getDownHallway () == null ? null : room.getDownHallway ().getOppositeRoom (room).getUpKeyHallway ();
		if (key != null) {
			numberOfLocks++;
			firstLock = key.getKeyID ();
		}
	}

	public override bool isVertical(){
		return true;
	}

	/// <summary>
	/// After this, the next getInstance builds a fresh instance with the generator it is given.
	/// </summary>
	public static void clear(){
		downDirection = null;
	}

}
