/*
 * Keeps a width by height integer grid for the level: each cell holds EMPTY, HALLWAY or the id of
 * the room covering it, and room ids are ROOM or above. Reads go through getData, which answers
 * OUT off the grid, while writes go through setData. Rooms are stamped as rectangles of their id;
 * hallways are stamped segment by segment through each segment's end direction, and removing a
 * hallway stamps the same cells back to EMPTY.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollisionNet : ICollisionNet {

    private int[,] spaceArray;
    public CollisionNet(int width,int height) {
        spaceArray = new int[width, height];
    }

    /// <summary>
    /// Vrátí aktuální prvek, pokud je mimo rozsah, vrátí OUT
    /// </summary>
    public override int getData(int x,int y) {

        // E.g. on a grid 10 wide, x = 10 or x = -1 reads as OUT, so probes past the edge need no
        // bounds check of their own.
        if (x >= spaceArray.GetLength(0)|| y>= spaceArray.GetLength(1) || x<0 || y< 0) {
            return OUT;
        }
        return spaceArray[x, y];
    }

    /// <summary>
    /// Vraátí true , pokud je to místo prázdné
    /// </summary>
    public override bool isEmpty(int x, int y)
    {

        return (getData(x, y) == EMPTY);
    }

    public override bool isRoom(int x, int y)
    {
        // Any value at ROOM or above is a room id.
        return (getData(x, y) >= ROOM);
    }

    public override bool isRoom(int value)
    {
        // Same test for a value already read, such as an exit's end value.
        return (value >= ROOM);
    }

    public override bool isOut(int x, int y) {

        return (getData(x, y) == OUT);
    }

    /// <summary>
    /// Checks rings from outside inward, shrinking by 2 each time; the top row and right column are
    /// the area's last ones, at offset size - 1.
    /// </summary>
    public override bool isAreaEmpty(Vector2Int bottomLeftPoint, int size)
    {

        for (int i = 0; i < size; i++)
        {
            if (!isEmpty(bottomLeftPoint.getX()+i,bottomLeftPoint.getY()+size-1)) {
                return false;
            }
        }

        for (int i = 0; i < size; i++) {
            if (!isEmpty(bottomLeftPoint.getX() + i, bottomLeftPoint.getY())) {
                return false;
            }
        }

        for (int i = 1; i < size-1; i++) {
            if (!isEmpty(bottomLeftPoint.getX(), bottomLeftPoint.getY()+i)) {
                return false;
            }
        }

        for (int i = 1; i < size - 1; i++) {
            if (!isEmpty(bottomLeftPoint.getX()+size-1, bottomLeftPoint.getY() + i)) {
                return false;
            }
        }

        // E.g. size 5 checks rings of 5, 3 and 1; sizes 1 and 2 are fully covered by the loops
        // alone, and size 0 checks nothing and returns true.
        if (size <= 2) {
            return true;
        }
        return isAreaEmpty(new Vector2Int((bottomLeftPoint.getX() + 1), bottomLeftPoint.getY() + 1),size-2);
    }

    public override int getRoomIDByCollisionPoint(int x, int y) {
        // A room's cells hold its id, so this is the room id, or EMPTY, HALLWAY or OUT when no
        // room is there.
        return getData(x, y);
    }

    public override void addHallway(IHallwayContainer hallway, int wallWidth, int hallwayWidth) {
        // A null hallway is ignored, so callers may pass a held-back segment that is still null.
        if (hallway == null) {
            return;
        }

        List<StraightHallwayContainer> straightHallways = hallway.getStraightHallways();
        for (int i = 0; i < straightHallways.Count; i++) {
            setHallway(straightHallways[i], wallWidth, hallwayWidth, HALLWAY);
        }
    }

    public override void removeHallway(IHallwayContainer hallway, int wallWidth, int hallwayWidth) {
        
        if (hallway != null) {

            List<StraightHallwayContainer> straightHallways = hallway.getStraightHallways();
            for (int i = 0; i < straightHallways.Count; i++) {
                DebugInfo.normal("setHallway(straightHallways[i], wallWidth, hallwayWidth, EMPTY): " + i);
                straightHallways[i].print();
                setHallway(straightHallways[i], wallWidth, hallwayWidth, EMPTY);
            }
            print();
        }
    }

    public override void addRoom(IRoomContainer room) {
        int posX = room.getPosition().getX();
        int posY = room.getPosition().getY();

        // The room's position is its bottom-left cell; width by height cells from there get its
        // id.
        setArea(posX, posY, room.getWidth(), room.getHeight(), room.getRoomID());
    }

    public override void setArea(int positionX, int positionY, int width, int height, int setNumber) {
        for (int i = 0; i < width; i++) {
            for (int j = 0; j < height; j++) {
                setData(positionX + i, positionY + j, setNumber);
            }
        }
    }

    private void setHallway(StraightHallwayContainer straightHallway, int wallWidth, int hallwayWidth, int setNumber) {

        IDirection direction = straightHallway.getEndDirection();
        int lengthUp;
        int lengthDown;
        int wholeLength;
        // Wall and hallway widths are turned into the up, down and whole lengths the end direction
        // uses to write setNumber between the segment's start and end points.
        IDirection.getLengthsByWWandHW(wallWidth, hallwayWidth, out lengthUp, out lengthDown, out wholeLength);
        direction.setHallwayToCollisionNet(straightHallway.getStartPoint(), straightHallway.getEndPoint(), lengthUp, lengthDown, wholeLength, this, setNumber);
    }

    private void setData(int x, int y, int value) {
        // Unlike getData there is no range check: writing outside the grid throws
        // IndexOutOfRangeException.
        spaceArray[x, y] = value;
    }

	public override void print(){

        // Printing is skipped unless debugging is on.
        if (!DebugInfo.isDebug()) {
            return;
        }

		string str = string.Empty;

		// Rows run from the top y downward so the text shows y pointing up; every room id prints
		// as ROOM.
		for(int i = spaceArray.GetLength(1) - 1;i >= 0;i--){
			for(int j = 0;j < spaceArray.GetLength(0);j++){
                if (isRoom(spaceArray[j, i]))
                {
                    str += ROOM;
                }else{
                        str += spaceArray[j, i];
				}
			}
			str += "\n";
		}
		DebugInfo.normal (str);
	}

    public override int getWidth()
    {
        return spaceArray.GetLength(0);
    }

    public override int getHeight()
    {
        return spaceArray.GetLength(1);
    }
}
