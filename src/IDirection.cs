/*
 * Base for the direction strategies, such as DownDirection, that probe a collision grid, place
 * hallways and rooms, wire hallways and keys into rooms, and build walls. Each instance keeps the
 * random generator passed at construction. The shift constants bound hallway lengths:
 * DownDirection scans at most MAX_SHIFT_LENGTH rows past the start, and its callers keep only
 * lengths of at least MIN_SHIFT_LENGTH.
 */
using UnityEngine;
using modernhall;
using System.Collections.Generic;

public abstract class IDirection {

	public static int MAX_SHIFT_LENGTH = 7;
	public static int MIN_SHIFT_LENGTH = 5;
	public static int MIN_SHIFT_LENGTH_FROM_ROOM = 5;
	protected static int WALL_SIZE = 1;

	/// <summary>
	/// DownDirection draws from this generator directly in createRoom and passes it on through
	/// getUsedRandomGenerator when fetching its peer singletons.
	/// </summary>
	protected ILevelPRNG rnd;
	protected IDirection (ILevelPRNG rnd){
		this.rnd = rnd;
	}

	public ILevelPRNG getUsedRandomGenerator(){
		return rnd;
	}

	public abstract bool isHallwayByDirectionIn (IRoomContainer room);

	public abstract IHallwayContainer moveDirection (ref Vector2Int position, int length, int wallWidth, int hallwayWidth);

	public abstract Vector2Int getDoorPosition (Vector2Int position, int length, int hallwayWidth);

	public abstract int isPossibleToCreateHallway (Vector2Int position, out int length, ICollisionNet collisionNet, int wallWidth, int hallwayWidth);

	public abstract bool findAllPossibleDirections (out List<IDirection> possibleDirections, out List<int> lengths, Vector2Int position, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth);

	public abstract bool getPossibleDirectionsFromRoom (IRoomContainer room, out List<IDirection> directions, out List<int> lengths, out List<Vector2Int> positions, ICollisionNet collisionNet, out List<int> endNumbers, int wallWidth, int hallwayWidth);

	public abstract bool isPossibleToCreateRoom (Vector2Int position, out Vector2Int roomPosition, out int width, out int height, ICollisionNet collisionNet, int wallWidth, int hallwayWidth, int minRoom, int maxRoom);

	public abstract IRoomContainer createRoom (Vector2Int agentPosition, Vector2Int roomPosition, int maxWidth, int maxHeight, int minSize, int agentID, int wallWidth, int hallwayWidth);

	public abstract string getTypeInfo ();

	public abstract bool findExistingRooms (IRoomContainer room, out List<IRoomContainer> rooms, out List<IDirection> directions);

	public abstract bool getRequiredKeys (IRoomContainer lastRoom, IRoomContainer room, out List<IKeyContainer> doorKeyIDs);

	public abstract Vector2Int getCollisionPoint (Vector2Int position, int length);

	public abstract void setHallwayToCollisionNet (Vector2Int startPoint, Vector2Int endPoint, int lengthUp, int lengthDown, int wholeLength, ICollisionNet collisionNet, int setNumber);

	public abstract void setHallwayByDirectionOutComing (IRoomContainer room, IHallwayContainer hallway);
	public abstract void setHallwayByDirectionInComing (IRoomContainer room, IHallwayContainer hallway);
	public abstract void setKeyDoorByDirectionInComing (IRoomContainer room, IKeyContainer key);

	public abstract List<IWallDefinition> getWalls (IHallwayContainer hallway, int wallWidth, int hallwayWidth);

	public abstract List<IWallDefinition> getWalls (IHallwayContainer hallway, Vector2Int startPoint, Vector2Int endPoint, int wallWidth, int hallwayWidth, IDirection lastDirection, IDirection nextDirection);

	public abstract void findLocks (int agentID, IRoomContainer room, out int firstLock, out int numberOfLocks);
	public abstract bool isVertical ();

	/// <summary>
	/// Splits hallwayWidth - 1 cells between the two sides, sending odd remainders to lengthDown
	/// and even ones to lengthUp, so lengthDown gets any extra cell; each side also includes
	/// wallWidth. For hallwayWidth of at least 1, wholeLength equals 2*wallWidth + hallwayWidth.
	/// Example: wallWidth 1 and hallwayWidth 4 give remainders 3, 2, 1, so lengthDown is 3,
	/// lengthUp is 2 and wholeLength is 6. With hallwayWidth 1 or less the loop doesn't run, and
	/// both sides equal wallWidth.
	/// </summary>
	public static void getLengthsByWWandHW(int wallWidth, int hallwayWidth, out int lengthUp, out int lengthDown, out int wholeLength){
		int remainingHallwayWidth = hallwayWidth - 1;
		lengthUp = wallWidth;
		lengthDown = wallWidth;
		while (remainingHallwayWidth > 0) {
			if (remainingHallwayWidth % 2 == 1) {
				lengthDown++;
			} else {
				lengthUp++;   
			}
			remainingHallwayWidth--;
		}
		wholeLength = lengthDown+lengthUp+1;
	}
}
