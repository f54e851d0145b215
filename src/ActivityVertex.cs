/*
 * Models one node of a directed activity graph that doubles as a rectangular room in an orthogonal
 * layout. Graph edges live in two lazily created neighbour lists, while the layout links up to one
 * hallway object to each of the four sides; each hallway reports whether it leaves this room and
 * which nodes sit at its start and end. Wall, door and empty-space geometry is derived from the
 * stored position, size and hallways, so setRoomSize, the position setters and the hallway setters
 * must run before those getters. Layout-pass state (shift, lock, stack, predecessor, descendant,
 * placed flags) is only stored here, and the shift range is shared by every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static OrthLayoutAlg;

public class ActivityVertex : IRoomDefinition, IActivityVertex
{
    /// <summary>
    /// Both edge lists stay null until the first add or get call; the remove, replace and destroy
    /// methods touch them directly and do not create them.
    /// </summary>
    private List<IActivityVertex> activitiesDirectedIn = null;
    private List<IActivityVertex> activitiesDirectedOut = null;
    private char ID;
    private int digit = 0;
    private int transformationNumber = 0;
    private bool isUnterminalActivity = false;
    /// <summary>
    /// Shared by all instances, both start at 0 and are only ever widened by setShift, so minShift
    /// stays at or below 0 and maxShift at or above 0.
    /// </summary>
    static private int minShift = 0;
    static private int maxShift = 0;

    float width;
    float height;

    float x;
    float y;

    /// <summary>
    /// One hallway per side; null means that side is a plain wall, which getWalls,
    /// getDoorPositions, getDoors and getEmptyDirections all branch on.
    /// </summary>
    IhallwayGB leftHallway;
    IhallwayGB rightHallway;
    IhallwayGB upHallway;
    IhallwayGB downHallway;

    bool locked = false;
    IActivityVertex descendant;
    IActivityVertex predecessor;
    IDirectionGB direction;

    /// <summary>
    /// Apart from locked, these flags have setters that only turn them on, so once set they stay
    /// set for the life of the instance.
    /// </summary>
    bool usedY = false;
    int shift = 0;
    bool isShift = false;
    bool placed = false;

    Stack<IActivityVertex> stackData = null;

    public ActivityVertex(char ID, bool isUnterminalActivity, int digit, int transformationNumber)
    {
        this.isUnterminalActivity = isUnterminalActivity;
        this.ID = ID;
        this.digit = digit;
        this.transformationNumber = transformationNumber;
    }

    public string getFullID()
    {
        // The leading string.Empty turns the expression into string concatenation; without it the
        // char and int would be summed numerically. Example: ID 'a', digit 3, transformationNumber
        // 1 gives "a31".
        return string.Empty + ID + digit + string.Empty + transformationNumber;
    }

    public char getID()
    {
        return ID;
    }
    public void setID(char ID)
    {
        this.ID = ID;
    }

    public void addActivityDirectedIn(IActivityVertex activityVertex)
    {
        if (this.activitiesDirectedIn == null) {
            this.activitiesDirectedIn = new List<IActivityVertex>();
        }
        activitiesDirectedIn.Add(activityVertex);
    }

    public void addActivityDirectedOut(IActivityVertex activityVertex)
    {
        if (this.activitiesDirectedOut == null) {
            this.activitiesDirectedOut = new List<IActivityVertex>();
        }

        activitiesDirectedOut.Add(activityVertex);
    }

    /// <summary>
    /// Returns the live list rather than a copy, so callers that add or remove items change this
    /// vertex's edges.
    /// </summary>
    public List<IActivityVertex> getActivityDirectedIn()
    {
        if (activitiesDirectedIn == null) {
            activitiesDirectedIn = new List<IActivityVertex>();
        }
        return activitiesDirectedIn;
    }

    public List<IActivityVertex> getActivityDirectedOut()
    {
        if (activitiesDirectedOut == null) {
            activitiesDirectedOut = new List<IActivityVertex>();
        }

        return activitiesDirectedOut;
    }

    /// <summary>
    /// Overwrites the entry at the position of forRemove, so the neighbour keeps its place in the
    /// list order instead of moving to the end.
    /// </summary>
    public void setOverActivityDirectedIn(IActivityVertex newActivityVertex, IActivityVertex forRemove)
    {
        int index = activitiesDirectedIn.IndexOf(forRemove);

        activitiesDirectedIn[index] = newActivityVertex;
    }
    public void setOverActivityDirectedOut(IActivityVertex newActivityVertex, IActivityVertex forRemove)
    {
        int index = activitiesDirectedOut.IndexOf(forRemove);

        activitiesDirectedOut[index] = newActivityVertex;
    }

    public bool isUnterminal()
    {
        return isUnterminalActivity;
    }

    public void removeActivityDirectedIn(IActivityVertex activityVertex)
    {
        activitiesDirectedIn.Remove(activityVertex);
    }

    public void removeActivityDirectedOut(IActivityVertex activityVertex)
    {
        activitiesDirectedOut.Remove(activityVertex);
    }

    /// <summary>
    /// Unlinks this vertex from every neighbour's opposite list before dropping its own lists;
    /// afterwards the getters hand back fresh empty lists.
    /// </summary>
    public void destroy()
    {
        for (int i = 0; i < activitiesDirectedIn.Count; i++) {
            activitiesDirectedIn[i].removeActivityDirectedOut(this);
        }

        for (int i = 0; i < activitiesDirectedOut.Count; i++) {
            activitiesDirectedOut[i].removeActivityDirectedIn(this);
        }

        activitiesDirectedIn = null;
        activitiesDirectedOut = null;
    }

    #region IRoomDefinition implementation

    public void setRoomSize(float randomWidth, float randomHeight)
    {
        width = randomWidth;
        height = randomHeight;
    }

    /// <summary>
    /// Each side yields either one full-length wall or two pieces leaving a gap of hallwayWidth
    /// centred on the hallway's endpoint at this room. That endpoint is the hallway's start
    /// position when it leaves this room and its end position otherwise. Left and right walls span
    /// the full height, so up and down walls are inset by wallWidth at both ends to avoid
    /// overlapping the corners.
    /// </summary>
    public List<IWallDefinition> getWalls(float hallwayWidth, float wallWidth)
    {
        List<IWallDefinition> walls = new List<IWallDefinition>();
        Vector2 v;

        // ################################## left ##########################
        if (leftHallway != null) {
            if (leftHallway.isDirectedOut(this)) {
                v = leftHallway.getStartPosition();
            } else {
                v = leftHallway.getEndPosition();
            }
            // Example: y=0, height=10, hallwayWidth=2, v.y=4 gives a lower piece from 0 of length
            // 3 and an upper piece from 5 of length 5, leaving the opening 3..5.
            walls.Add(new WallDefiniton(new Vector2(x, y), wallWidth, v.y - y - hallwayWidth / 2f, null, null));
            walls.Add(new WallDefiniton(new Vector2(x, v.y + hallwayWidth / 2f), wallWidth, y + height - (v.y + hallwayWidth / 2f), null, null));
        } else {
            walls.Add(new WallDefiniton(new Vector2(x, y), wallWidth, height, null, null));
        }


        // ################################## right ##########################
        if (rightHallway != null) {
            if (rightHallway.isDirectedOut(this)) {
                v = rightHallway.getStartPosition();
            } else {
                v = rightHallway.getEndPosition();
            }
            walls.Add(new WallDefiniton(new Vector2(x + width - wallWidth, y), wallWidth, v.y - y - hallwayWidth / 2f, null, null));
            walls.Add(new WallDefiniton(new Vector2(x + width - wallWidth, v.y + hallwayWidth / 2f), wallWidth, y + height - (v.y + hallwayWidth / 2f), null, null));
        } else {
            walls.Add(new WallDefiniton(new Vector2(x + width - wallWidth, y), wallWidth, height, null, null));
        }


        // ################################## up ##########################
        if (upHallway != null) {
            if (upHallway.isDirectedOut(this)) {
                v = upHallway.getStartPosition();
            } else {
                v = upHallway.getEndPosition();
            }
            // Example: x=0, width=10, wallWidth=1, hallwayWidth=2, v.x=5 gives a piece from 1 of
            // length 3 (to 4) and a piece from 6 of length 3 (to 9).
            walls.Add(new WallDefiniton(new Vector2(x + wallWidth, y + height - wallWidth),
                v.x - x - wallWidth - hallwayWidth / 2f, wallWidth, null, null));
            walls.Add(new WallDefiniton(new Vector2(v.x + hallwayWidth / 2f, y + height - wallWidth), x + width - (v.x + hallwayWidth / 2f) - wallWidth, wallWidth, null, null));
        } else {
            walls.Add(new WallDefiniton(new Vector2(x + wallWidth, y + height - wallWidth), width - 2 * wallWidth, wallWidth, null, null));
        }
        if (downHallway != null) {
            if (downHallway.isDirectedOut(this)) {
                v = downHallway.getStartPosition();
            } else {
                v = downHallway.getEndPosition();
            }
            walls.Add(new WallDefiniton(new Vector2(x + wallWidth, y), v.x - x - wallWidth - hallwayWidth / 2f, wallWidth, null, null));
            walls.Add(new WallDefiniton(new Vector2(v.x + hallwayWidth / 2f, y), x + width - (v.x + hallwayWidth / 2f) - wallWidth, wallWidth, null, null));
        } else {
            walls.Add(new WallDefiniton(new Vector2(x + wallWidth, y), width - 2 * wallWidth, wallWidth, null, null));
        }


        return walls;
    }

    /// <summary>
    /// Contents come from the factory singleton keyed by this room's ID and digit.
    /// </summary>
    public List<IRoomObject> getRoomObjects()
    {
        RoomObjectFactory factory = RoomObjectFactory.getInstance();
        return factory.getRoomObjectsByID(ID, digit);

    }

    /// <summary>
    /// Slots are 0 left, 1 right, 2 up, 3 down; a side without a hallway keeps 0. Each value is the
    /// lower edge of an opening centred on that side, e.g. y=2, height=10, hallwayWidth=2 gives
    /// 2+5-1=6.
    /// </summary>
    public float[] getDoorPositions(float hallwayWidth, float wallWidth)
    {
        float[] doors = new float[4];
        if (leftHallway != null) {
            doors[0] = y + height / 2 - hallwayWidth / 2;
        }
        if (rightHallway != null) {
            doors[1] = y + height / 2 - hallwayWidth / 2;
        }
        if (upHallway != null) {
            doors[2] = x + width / 2 - hallwayWidth / 2;
        }
        if (downHallway != null) {
            doors[3] = x + width / 2 - hallwayWidth / 2;
        }
        return doors;
    }

    public IEmptySpaceDefinition getEmptySpace(float wallWidth)
    {
        // The interior rectangle, inset by wallWidth on all four sides.
        return EmptySpaceDefinition.getInstance(new Vector2(x + wallWidth, y + wallWidth), width - 2 * wallWidth, height - 2 * wallWidth);
    }

    /// <summary>
    /// Only rooms whose ID lower-cases to 'l' get doors; any other room returns null, not an empty
    /// list. A door is placed only on sides whose hallway enters this room; side doors use rotation
    /// -90 and top or bottom doors 0, and each carries this room's digit.
    /// </summary>
    public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth)
    {
        List<IDoorDefinition> doors = new List<IDoorDefinition>();
        if (Char.ToLower(ID) != 'l') {
            return null;
        }

        if (leftHallway != null) {
            if (!leftHallway.isDirectedOut(this)) {
                doors.Add(new DoorDefiniton(new Vector2(x + wallWidth, y + height / 2 - hallwayWidth / 2), hallwayWidth, -90, digit));

            }
        }
        if (rightHallway != null) {
            if (!rightHallway.isDirectedOut(this)) {
                doors.Add(new DoorDefiniton(new Vector2(x - wallWidth + width, y + height / 2 - hallwayWidth / 2), hallwayWidth, -90, digit));

            }
        }
        if (upHallway != null) {
            if (!upHallway.isDirectedOut(this)) {
                doors.Add(new DoorDefiniton(new Vector2(x + width / 2 - hallwayWidth / 2, y + height - wallWidth), hallwayWidth, 0, digit));
            }
        }
        if (downHallway != null) {
            if (!downHallway.isDirectedOut(this)) {
                doors.Add(new DoorDefiniton(new Vector2(x + width / 2 - hallwayWidth / 2, y + wallWidth), hallwayWidth, 0, digit));

            }
        }
        return doors;
    }

    public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth, bool placeAnyWhere)
    {
        return null;
    }

    public float getRoomWidth()
    {
        return width;
    }

    public float getRoomHeight()
    {
        return height;
    }

    public Vector2 getRoomPosition()
    {
        return new Vector2(x, y);
    }
    #endregion

    /// <summary>
    /// Sides without a hallway, in the fixed order Left, Right, Up, Down.
    /// </summary>
    public List<DirectionGB> getEmptyDirections()
    {

        List<DirectionGB> direction = new List<DirectionGB>();
        if (leftHallway == null) {
            direction.Add(DirectionGB.Left);
        }
        if (rightHallway == null) {
            direction.Add(DirectionGB.Right);
        }
        if (upHallway == null) {
            direction.Add(DirectionGB.Up);
        }
        if (downHallway == null) {
            direction.Add(DirectionGB.Down);
        }
        return direction;
    }

    public void setLeftHallway(IhallwayGB hallway)
    {
        leftHallway = hallway;
    }

    public void setRightHallway(IhallwayGB hallway)
    {
        rightHallway = hallway;
    }

    public void setUpHallway(IhallwayGB hallway)
    {
        upHallway = hallway;
    }

    public void setDownHallway(IhallwayGB hallway)
    {
        downHallway = hallway;
    }



    /// <summary>
    /// The four DirOut getters return the node at a side's far end only when that side's hallway
    /// leaves this room; otherwise they return null.
    /// </summary>
    public IActivityVertex getLeftNodeDirOut()
    {
        return ((leftHallway != null) && leftHallway.isDirectedOut(this)) ? leftHallway.getEndNode() : null;
    }

    public IActivityVertex getRightNodeDirOut()
    {
        return ((rightHallway != null) && rightHallway.isDirectedOut(this)) ? rightHallway.getEndNode() : null;
    }

    public IActivityVertex getUpNodeDirOut()
    {
        return ((upHallway != null) && upHallway.isDirectedOut(this)) ? upHallway.getEndNode() : null;
    }

    public IActivityVertex getDownNodeDirOut()
    {
        return ((downHallway != null) && downHallway.isDirectedOut(this)) ? downHallway.getEndNode() : null;
    }

    /// <summary>
    /// Returns the neighbour on this side whatever the hallway's direction: the start node for an
    /// incoming hallway and the end node for an outgoing one.
    /// </summary>
    public IActivityVertex getLeftNode()
    {
        if (leftHallway == null)
            return null;
        return !leftHallway.isDirectedOut(this) ? leftHallway.getStartNode() : leftHallway.getEndNode();
    }

    public IActivityVertex getRightNode()
    {
        if (rightHallway == null)
            return null;
        return !rightHallway.isDirectedOut(this) ? rightHallway.getStartNode() : rightHallway.getEndNode();
    }

    public IActivityVertex getUpNode()
    {
        if (upHallway == null)
            return null;
        return !upHallway.isDirectedOut(this) ? upHallway.getStartNode() : upHallway.getEndNode();
    }

    public IActivityVertex getDownNode()
    {
        if (downHallway == null)
            return null;
        return !downHallway.isDirectedOut(this) ? downHallway.getStartNode() : downHallway.getEndNode();
    }

    /// <summary>
    /// The four DirIn getters return the start node of a side's hallway only when it enters this
    /// room; otherwise they return null.
    /// </summary>
    public IActivityVertex getLeftNodeDirIn()
    {
        return (leftHallway != null && !leftHallway.isDirectedOut(this)) ? leftHallway.getStartNode() : null;
    }

    public IActivityVertex getRightNodeDirIn()
    {
        return (rightHallway != null && !rightHallway.isDirectedOut(this)) ? rightHallway.getStartNode() : null;
    }

    public IActivityVertex getUpNodeDirIn()
    {
        return (upHallway != null && !upHallway.isDirectedOut(this)) ? upHallway.getStartNode() : null;
    }

    public IActivityVertex getDownNodeDirIn()
    {
        return (downHallway != null && !downHallway.isDirectedOut(this)) ? downHallway.getStartNode() : null;
    }

    public bool isUsedY()
    {
        return usedY;
    }

    public void setUsedY()
    {
        this.usedY = true;
    }

    public void setYPosition(float y)
    {
        this.y = y;
    }

    public void setXPosition(float x)
    {
        this.x = x;
    }

    /// <summary>
    /// Besides storing the shift, this widens the static range shared by every vertex. Example:
    /// shifts -2 then 3 leave min -2 and max 3; a single shift of 5 leaves min at its initial 0.
    /// </summary>
    public void setShift(int shift)
    {
        if (minShift > shift) {
            minShift = shift;
        }
        if (maxShift < shift) {
            maxShift = shift;
        }
        this.shift = shift;
        this.isShift = true;
    }

    public bool getIsShift()
    {
        return isShift;
    }

    public int getShift()
    {
        return shift;
    }

    public static int getMinShift()
    {
        return minShift;
    }

    public static int getMaxShift()
    {
        return maxShift;
    }


    public IhallwayGB getLeftHallway()
    {
        return leftHallway;
    }

    public IhallwayGB getRightHallway()
    {
        return rightHallway;
    }

    public IhallwayGB getUpHallway()
    {
        return upHallway;
    }

    public IhallwayGB getDownHallway()
    {
        return downHallway;
    }

    public bool isLocked()
    {
        return locked;
    }
    public void setLocked()
    {
        this.locked = true;
    }

    public void clearLocked()
    {
        this.locked = false;
    }

    /// <summary>
    /// The stack is stored and returned by reference, so changes made through it are visible to
    /// every holder.
    /// </summary>
    public Stack<IActivityVertex> getStack()
    {
        return stackData;
    }

    public void setStack(Stack<IActivityVertex> stackData)
    {
        this.stackData = stackData;
    }

    public void setDescendant(IActivityVertex descendant)
    {
        this.descendant = descendant;
    }

    public IActivityVertex getDescendant()
    {
        return descendant;
    }

    public void setPredecessor(IActivityVertex predecessor)
    {
        this.predecessor = predecessor;
    }

    public IActivityVertex getPredecessor()
    {
        return predecessor;
    }

    public void clearStack()
    {
        this.stackData = null;
    }

    public IDirectionGB getDirection()
    {
        return direction;
    }

    public void setDirection(IDirectionGB direction)
    {
        this.direction = direction;
    }

    /// <summary>
    /// Defers to the direction object, which picks the matching side's hallway for this vertex.
    /// </summary>
    public IhallwayGB getHallwayByDirection(IDirectionGB actualDirection)
    {
        return actualDirection.getHallwayByDirection(this);
    }

    /// <summary>
    /// Compares by reference against the start node of every incoming hallway; a null predecessor
    /// yields false because each check needs a non-null neighbour.
    /// </summary>
    public bool isDirectedInPredecessorOrthogonal(IActivityVertex predecessor)
    {
        IActivityVertex left = this.getLeftNodeDirIn();
        IActivityVertex right = this.getRightNodeDirIn();
        IActivityVertex up = this.getUpNodeDirIn();
        IActivityVertex down = this.getDownNodeDirIn();

        if (left != null && left == predecessor) {
            return true;
        }
        if (right != null && right == predecessor) {
            return true;
        }
        if (up != null && up == predecessor) {
            return true;
        }
        if (down != null && down == predecessor) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks outgoing neighbours in the order left, right, up, down, and the first whose full ID
    /// is "e00" (ID 'e', digit 0, transformation 0) decides the result. The returned direction is
    /// the opposite side, e.g. a match on the left returns Right.
    /// </summary>
    public IDirectionGB.DirectionEnumGB? isDirectedOutEmptyNode()
    {
        IActivityVertex left = this.getLeftNodeDirOut();
        IActivityVertex right = this.getRightNodeDirOut();
        IActivityVertex up = this.getUpNodeDirOut();
        IActivityVertex down = this.getDownNodeDirOut();

        if (left != null && left.getFullID() == "e00") {
            return IDirectionGB.DirectionEnumGB.Right;
        } else if (right != null && right.getFullID() == "e00") {
            return IDirectionGB.DirectionEnumGB.Left;
        } else if (up != null && up.getFullID() == "e00") {
            return IDirectionGB.DirectionEnumGB.Down;
        } else if (down != null && down.getFullID() == "e00") {
            return IDirectionGB.DirectionEnumGB.Up;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Returns the direction singleton for the first side, in the order left, right, up, down,
    /// whose outgoing hallway ends at nextNode. It returns null when nextNode is reached only
    /// through an incoming hallway or is not adjacent.
    /// </summary>
    public IDirectionGB getDirectionOrthogonalOut(IActivityVertex nextNode)
    {
        IActivityVertex left = this.getLeftNodeDirOut();
        IActivityVertex right = this.getRightNodeDirOut();
        IActivityVertex up = this.getUpNodeDirOut();
        IActivityVertex down = this.getDownNodeDirOut();

        if (left != null && left == nextNode)
            return LeftDirectionGB.getInstance();
        if (right != null && right == nextNode)
            return RightDirectionGB.getInstance();
        if (up != null && up == nextNode)
            return UpDirectionGB.getInstance();
        if (down != null && down == nextNode)
            return DownDirectionGB.getInstance();
        return null;
    }

    public float getXPosition()
    {
        return x;
    }

    public float getYPosition()
    {
        return y;
    }

    public bool isPlaced()
    {
        return placed;
    }

    public void setPlaced()
    {
        placed = true;
    }

    /// <summary>
    /// Compares against lowercase 'h' exactly, whereas getDoors lower-cases the ID before its
    /// check.
    /// </summary>
    public bool isEmptyHallway()
    {
        return this.ID == 'h';
    }
}
