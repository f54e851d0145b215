/*
 * Abstract grid of integer cell codes that directions query when placing hallways and rooms. The
 * static codes name the cell kinds: 0 empty, 1 hallway, 2 room and -1 out; MIN_ROOM and MAX_ROOM
 * are room size limits. Subclasses answer point and area queries, record hallways and rooms, and
 * fill rectangles through setArea.
 */
using UnityEngine;
using modernhall;

public abstract class ICollisionNet {
	public static int EMPTY = 0;
	public static int HALLWAY = 1;
	public static int ROOM = 2;
	public static int OUT = -1;
	public static int MIN_ROOM = 4;
	public static int MAX_ROOM = 7;
	protected ICollisionNet(){}

	public abstract int getData (int x, int y);

	public abstract bool isEmpty (int x, int y);

	public abstract bool isRoom (int x, int y);
	public abstract bool isOut (int x, int y);

	public abstract bool isAreaEmpty (Vector2Int bottomLeftPoint, int size);

	public abstract int getRoomIDByCollisionPoint (int x, int y);
	public abstract bool isRoom (int value);
	public abstract void addHallway (IHallwayContainer hallway, int wallWidth, int hallwayWidth);
	public abstract void removeHallway (IHallwayContainer hallway, int wallWidth, int hallwayWidth);
	public abstract void addRoom (IRoomContainer room);

	public abstract void setArea (int positionX, int positionY, int width, int height, int setNumber);

	public abstract void print ();

	public abstract int getWidth ();
	public abstract int getHeight ();
}
