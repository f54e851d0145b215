/*
 * Holds one rectangular room: its lower-left corner, size, owner agent and ID, and one hallway
 * slot and one key slot for each of the four sides. It also keeps the keys placed inside it, other
 * room objects and a shortest distance value. Direction objects fill the hallway and key slots
 * while the layout is planned. The IRoomDefinition methods then turn them into walls, doors, free
 * interior space and objects. getDoors and getUnlockDoors both raise a door count kept on each
 * hallway, and getUnlockDoors skips hallways whose count is already positive. So a hallway that
 * already received a door from either end gets no extra keyless door.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoomContainer : IRoomDefinition, IRoomContainer {
	private static float HEAP_OF_GOLD_CHANCE = 0.3f;

	private int agentID;
	private int roomID;
	private Vector2Int position;
	private int width;
	private int height;
	/// <summary>
	/// Keys placed in this room; getRoomObjects appends them after the other objects.
	/// </summary>
	private List<IKeyContainer> keys;
	/// <summary>
	/// Created on first use by the add methods or getRoomObjects, so it is null until then.
	/// </summary>
	private List<IRoomObject> roomObjects;
	private IHallwayContainer leftHallway;
	private IHallwayContainer rightHallway;
	private IHallwayContainer upHallway;
	private IHallwayContainer downHallway;
	private IKeyContainer keyLeftHallway;
	private IKeyContainer keyRightHallway;
	private IKeyContainer keyUpHallway;
	private IKeyContainer keyDownHallway;
	/// <summary>
	/// -1 means no distance has been recorded yet.
	/// </summary>
	private int roomDistance = -1;

	public RoomContainer(int roomID, Vector2Int position, int width, int height, int agentID) {
		this.position = position;
		this.width = width;
		this.height = height;
		this.keys = new List<IKeyContainer>();
		this.agentID = agentID;
		this.roomID = roomID;
	}
	public void addKey(IKeyContainer key) {
		this.keys.Add(key);
	}
	/// <summary>
	/// List.Remove drops only the first matching entry and does nothing if the key is absent.
	/// </summary>
	public void removeKey(IKeyContainer keyID) {
		this.keys.Remove(keyID);
	}
	public int getHeight() {
		return this.height;
	}
	public int getWidth() {
		return this.width;
	}
	public Vector2Int getPosition() {
		return this.position;
	}
	/// <summary>
	/// Lets the direction decide which side to check; for example, RightDirection answers from the
	/// left hallway.
	/// </summary>
	public bool isHallwayByDirectionIn(IDirection direction) {
		return direction.isHallwayByDirectionIn(this);
	}
	public IHallwayContainer getLeftHallway() {
		return this.leftHallway;
	}
	public IHallwayContainer getRightHallway() {
		return this.rightHallway;
	}
	public IHallwayContainer getUpHallway() {
		return this.upHallway;
	}
	public IHallwayContainer getDownHallway() {
		return this.downHallway;
	}
	public void setLeftHallway(IHallwayContainer hallway) {
		this.leftHallway = hallway;
	}
	public void setRightHallway(IHallwayContainer hallway) {
		this.rightHallway = hallway;
	}
	public void setUpHallway(IHallwayContainer hallway) {
		this.upHallway = hallway;
	}
	public void setDownHallway(IHallwayContainer hallway) {
		this.downHallway = hallway;
	}
	public IKeyContainer getLeftKeyHallway() {
		return this.keyLeftHallway;
	}
	public IKeyContainer getRightKeyHallway() {
		return this.keyRightHallway;
	}
	public IKeyContainer getUpKeyHallway()  {
		return this.keyUpHallway;
	}
	public IKeyContainer getDownKeyHallway() {
		return this.keyDownHallway;
	}
	public void setLeftKeyHallway(IKeyContainer keyLeftHallway){
		this.keyLeftHallway = keyLeftHallway;
	}
	public void setRightKeyHallway(IKeyContainer keyRightHallway) {
		this.keyRightHallway = keyRightHallway;
	}
	public void setUpKeyHallway(IKeyContainer keyUpHallway) {
		this.keyUpHallway = keyUpHallway;
	}
	public void setDownKeyHallway(IKeyContainer keyDownHallway) {
		this.keyDownHallway = keyDownHallway;
	}
	public int getAgentID() {
		return this.agentID;
	}
	/// <summary>
	/// Drops the links to hallways and keys on all four sides. The keys placed inside and the room
	/// objects stay.
	/// </summary>
	public void destroy() {
		this.leftHallway = null;
		this.rightHallway = null;
		this.upHallway = null;
		this.downHallway = null;
		this.keyLeftHallway = null;
		this.keyRightHallway = null;
		this.keyUpHallway = null;
		this.keyDownHallway = null;
	}
	public Vector2Int getLeftBottomOut() {
		return this.position;
	}
	/// <summary>
	/// Corners inset by wallWidth give the inner floor, and the outer top-right corner lies one
	/// past the last cell. Example: position (0,0), width 10, height 6 and wallWidth 1 give inner
	/// corners (1,1) and (9,5) and outer top-right (10,6).
	/// </summary>
	public Vector2Int getLeftBottomIn(int wallWidth) {
		return new Vector2Int ( position.getX () + wallWidth, position.getY () + wallWidth );
	}
	public Vector2Int getRightTopOut() {
		return new Vector2Int ( position.getX () + width, position.getY () + height );
	}
	public Vector2Int getRightTopIn(int wallWidth) {
		return new Vector2Int ( position.getX () + width - wallWidth, position.getY () + height - wallWidth );
	}
	public int getRoomID() {
		return roomID;
	}
	public void print() {
		if (DebugInfo.isDebug ()) {
			string debInfo = "RoomContainer: LeftBottomOut [" + this.getLeftBottomOut().getX() + "," + this.getLeftBottomOut().getY()
				+ "], size: [" + this.getWidth() + "," + this.getHeight() + "]\n";
			DebugInfo.error(debInfo);
		}
	}
	/******************
	 * IRoomDefinitionInterface
	 * *****************/
	public void addHeapOfGold() {
		// The object list is created by whichever add or read call comes first.
		if (roomObjects == null) {
			roomObjects = new List<IRoomObject> ();
		}
		roomObjects.Add (new GoldObject ());
	}
	public void addPortal() {
		if ( roomObjects == null ) {
			roomObjects = new List<IRoomObject> ();
		}
		roomObjects.Add ( new PortalObject() );
	}
	public void addPlayer(int totalNumberOfGold) {
		if ( roomObjects == null ) {
			roomObjects = new List<IRoomObject> ();
		}
		roomObjects.Add ( new PlayerObject( totalNumberOfGold ) );
	}
	/// <summary>
	/// Builds the outer walls, each wallWidth thick. Left and right walls run the full height. Top
	/// and bottom walls fit between them, so they start wallWidth in and are width - 2*wallWidth
	/// long. A side with a hallway is split into two pieces, leaving a hallwayWidth gap at that
	/// hallway's door position.
	/// </summary>
	public List<IWallDefinition> getWalls(float hallwayWidth, float wallWidth) {
		List<IWallDefinition> walls = new List<IWallDefinition> ();

		Vector2 wall;
		if (leftHallway != null) {
			// The lower piece ends at the door's y; the upper piece starts hallwayWidth above it
			// and reaches the room top.
			wall = leftHallway.getDoorPosition (this, (int)wallWidth);
			walls.Add ( new WallDefiniton (position, wallWidth, wall.y - position.getY()) );
			walls.Add ( new WallDefiniton ( new Vector2 (wall.x, wall.y + hallwayWidth), wallWidth, position.getY () + height - (wall.y+hallwayWidth)) );
		} else {
			walls.Add ( new WallDefiniton ( position, wallWidth, height ) );
		}

		if (rightHallway != null) {
			wall = rightHallway.getDoorPosition (this, (int)wallWidth);
			walls.Add ( new WallDefiniton ( new Vector2 ( position.getX() + width - wallWidth, position.getY() ), wallWidth, wall.y - position.getY() ) );
			walls.Add ( new WallDefiniton ( new Vector2 (wall.x, wall.y + hallwayWidth), wallWidth, position.getY () + height - (wall.y+hallwayWidth)) );
		} else {
			walls.Add ( new WallDefiniton ( new Vector2(position.getX() + width - wallWidth, position.getY()), wallWidth, height ) );
		}

		if (upHallway != null) {
			wall = upHallway.getDoorPosition (this, (int)wallWidth);
			// Example: position x 0, width 10, wallWidth 1, door x 4 and hallwayWidth 3 give a
			// piece from x 1 of length 3 and one from x 7 of length 2. This leaves x 4 to 6 open.
			walls.Add ( new WallDefiniton ( new Vector2 ( position.getX() + wallWidth, position.getY() + height - wallWidth ), wall.x - position.getX() - wallWidth, wallWidth ) );
			walls.Add ( new WallDefiniton ( new Vector2 ( wall.x+hallwayWidth, position.getY() + height - wallWidth ), position.getX () + width - (wall.x + hallwayWidth)-wallWidth, wallWidth ) );
		} else {
			walls.Add ( new WallDefiniton ( new Vector2 ( position.getX() + wallWidth, position.getY() + height - wallWidth ), width - 2*wallWidth, wallWidth ) );
		}

		if (downHallway != null) {
			wall = downHallway.getDoorPosition (this, (int)wallWidth);
			walls.Add ( new WallDefiniton ( new Vector2 ( position.getX()+wallWidth, position.getY() ), wall.x - position.getX() - wallWidth, wallWidth ) );
			walls.Add ( new WallDefiniton ( new Vector2 ( wall.x + hallwayWidth, position.getY() ), position.getX () + width - (wall.x + hallwayWidth)-wallWidth, wallWidth ) );
		} else {
			walls.Add ( new WallDefiniton ( new Vector2 ( position.getX()+wallWidth, position.getY() ), width - 2*wallWidth, wallWidth ) );
		}

		return walls;
	}
	public List<IRoomObject> getRoomObjects() {
		// Makes sure the stored list exists so the copy below never reads null.
		if (roomObjects == null) {
			roomObjects = new List<IRoomObject> ();
		}
		// The keys go into a copy, so every call lists each key once.
		List<IRoomObject> objects = new List<IRoomObject> (roomObjects);
		for (int i = 0; i < this.keys.Count; ++i) {
			objects.Add (this.keys[i]);
		}
		return objects;
	}
	public IEmptySpaceDefinition getEmptySpace(float wallWidth) {
		// The interior rectangle is inset by wallWidth on every side.
		return EmptySpaceDefinition.getInstance ( new Vector2 (position.getX () + wallWidth, position.getY () + wallWidth), width - 2 * wallWidth, height - 2 * wallWidth );
	}

	/// <summary>
	/// Adds one locked door, carrying its key ID, on each side that holds a key, and counts it on
	/// that side's hallway. A key is read together with its side's hallway, so keys are expected
	/// only where hallways exist. Left and right doors are rotated -90 degrees, top and bottom
	/// doors 0. Each call adds doors and raises the counts again.
	/// </summary>
	public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth) {
		print ();
		List<IDoorDefinition> doors = new List<IDoorDefinition> ();

		Vector2 doorPosition;
		if ( keyLeftHallway != null ) {
			doorPosition = leftHallway.getDoorPosition (this, (int)wallWidth);
			doors.Add ( new DoorDefiniton (doorPosition, hallwayWidth, -90.0f, keyLeftHallway.getKeyID() ) );
			leftHallway.addNewDoor ();
		}
		if (keyRightHallway != null) {
			doorPosition = rightHallway.getDoorPosition (this, (int)wallWidth);
			doors.Add ( new DoorDefiniton (doorPosition, hallwayWidth, -90.0f, keyRightHallway.getKeyID() ) );
			rightHallway.addNewDoor ();
		}
		if (keyUpHallway != null ) {
			doorPosition = upHallway.getDoorPosition ( this, (int)wallWidth);
			doors.Add ( new DoorDefiniton (doorPosition, hallwayWidth, 0.0f, keyUpHallway.getKeyID() ) );
			upHallway.addNewDoor ();
		}
		if ( keyDownHallway != null ) {
			doorPosition = downHallway.getDoorPosition (this, (int)wallWidth);
			doors.Add ( new DoorDefiniton (doorPosition, hallwayWidth, 0.0f, keyDownHallway.getKeyID() ) );
			downHallway.addNewDoor ();
		}
		return doors;
	}
	/// <summary>
	/// Adds keyless doors on sides that have a hallway but no key. A door is placed only if the
	/// hallway has no door counted yet, unless placeAnyWhere is set. Each placed door raises the
	/// hallway's count, so a hallway shared by two rooms gets one door from whichever room is asked
	/// first.
	/// </summary>
	public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth, bool placeAnyWhere) {
		List<IDoorDefinition> doorsObjects = new List<IDoorDefinition> ();
		Vector2 loc;
		if ( leftHallway != null && keyLeftHallway == null) {
			if (leftHallway.getNumberOfDoors () <= 0 || placeAnyWhere) {
				loc = leftHallway.getDoorPosition (this, (int)wallWidth);
				doorsObjects.Add ( new DoorDefiniton (loc, hallwayWidth, -90.0f ) );
				leftHallway.addNewDoor ();
			}
		}
		if ( rightHallway != null && keyRightHallway == null) {
			if ( rightHallway.getNumberOfDoors () <= 0 || placeAnyWhere ) {
				loc = rightHallway.getDoorPosition (this, (int)wallWidth);
				doorsObjects.Add ( new DoorDefiniton (loc, hallwayWidth, -90.0f ) );
				rightHallway.addNewDoor ();
			}
		}
		if ( upHallway != null && keyUpHallway == null ) {
			if ( upHallway.getNumberOfDoors () <= 0 || placeAnyWhere ) {
				loc = upHallway.getDoorPosition (this, (int)wallWidth);
				doorsObjects.Add ( new DoorDefiniton (loc, hallwayWidth, 0.0f ) );
				upHallway.addNewDoor ();
			}
		}
		if ( downHallway != null && keyDownHallway == null ) {
			if ( downHallway.getNumberOfDoors () <= 0 || placeAnyWhere ) {
				loc = downHallway.getDoorPosition (this, (int)wallWidth);
				doorsObjects.Add ( new DoorDefiniton (loc, hallwayWidth, 0.0f ) );
				downHallway.addNewDoor ();
			}
		}
		return doorsObjects;
	}

	/// <summary>
	/// The order is fixed: left, right, up, down. Side walls report the door's y, and top and
	/// bottom walls report its x. -1 marks a side without a hallway.
	/// </summary>
	public float[] getDoorPositions(float hallwayWidth, float wallWidth) {
		float[] doorPositions = new float[4];

		if (leftHallway!= null) {
			doorPositions[0] = leftHallway.getDoorPosition (this, (int)wallWidth).getY();
		} else {
			doorPositions[0] = -1;
		}

		if ( rightHallway != null ) {
			doorPositions[1] = rightHallway.getDoorPosition (this, (int)wallWidth).getY();
		} else {
			doorPositions[1] = -1;
		}

		if ( upHallway != null ) {
			doorPositions[2] = upHallway.getDoorPosition (this, (int)wallWidth).getX();
		} else {
			doorPositions[2] = -1;
		}

		if (downHallway != null) {
			doorPositions[3] = downHallway.getDoorPosition (this, (int)wallWidth).getX();
		} else {
			doorPositions[3] = -1;
		}

		return doorPositions;
	}
	/// <summary>
	/// Returns the same values as getWidth, getHeight and getPosition, as floats for the
	/// IRoomDefinition side.
	/// </summary>
	public float getRoomWidth() {
		return width;
	}
	public float getRoomHeight() {
		return height;
	}
	public Vector2 getRoomPosition() {
		return position;
	}
	/// <summary>
	/// Keeps the smallest distance offered. Example: starting from -1, offers of 5, 7 and 3 leave
	/// 5, then 5, then 3.
	/// </summary>
	public void setRoomDistanceMin (int newRoomDistance) {
		if (roomDistance == -1 || roomDistance > newRoomDistance)
		{
			roomDistance = newRoomDistance;
		}
	}
	public int getRoomDistance () {
		return roomDistance;
	}
}
