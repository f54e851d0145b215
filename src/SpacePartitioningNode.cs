/*
 * Represents one cell of the binary space partition tree and, once it is a leaf, the room inside
 * it. Interior nodes link to two children and a parent. Leaves carry up to four hallway links, one
 * per side, plus a lazily created list of room objects such as gold, keys, the player and the
 * portal. The interval helpers project the node onto the y axis when the vertical flag is set and
 * onto x otherwise, optionally widened or narrowed by a wall plus half a hallway. The hallway
 * links set by the connect methods later drive wall splitting and door positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpacePartitioningNode : IRoomDefinition, IIntervalObject, ISpacePartitioningNode {
	private float width;
	private float height;
	private Vector2 position;
	private bool vertical;
	private List<IRoomObject> roomObjects;

	//hallways not rooms
	private IHallwayContainerSP rightHallway;
	/// <summary>
	/// One link per side; null means a solid wall on that side.
	/// </summary>
	private IHallwayContainerSP leftHallway;
	private IHallwayContainerSP upHallway;
	private IHallwayContainerSP downHallway;

	private ISpacePartitioningNode left;
	private ISpacePartitioningNode right;
	private ISpacePartitioningNode parent;

	public SpacePartitioningNode(Vector2 position, float width, float height) {
		this.position = position;
		this.width = width;
		this.height = height;
	}

	public float getWidth() {
		return this.width;
	}

	public float getHeight() {
		return this.height;
	}

	public Vector2 getPosition() {
		return this.position;
	}

	public void setLeft(ISpacePartitioningNode left) {
		this.left = left;
	}

	public ISpacePartitioningNode getLeft() {
		return this.left;
	}

	public void setRight(ISpacePartitioningNode right) {
		this.right = right;
	}

	public ISpacePartitioningNode getRight() {
		return this.right;
	}

	/// <summary>
	/// Also points both children back at this node, so neither may be null.
	/// </summary>
	public void setChildren(ISpacePartitioningNode left, ISpacePartitioningNode right) {
		this.left = left;
		this.right = right;

		left.setParent(this);
		right.setParent(this);
	}

	public void setParent(ISpacePartitioningNode parent) {
		this.parent = parent;
	}

	public ISpacePartitioningNode getParent() {
		return this.parent;
	}


	public void setPosition(Vector2 position) {
		this.position = position;
	}

	public void setWidth(float width) {
		this.width = width;
	}

	public void setHeight(float height) {
		this.height = height;
	}

	public void setRightHallway(IHallwayContainerSP hallway) {
		rightHallway = hallway;
	}

	public void setLeftHallway(IHallwayContainerSP hallway) {
		leftHallway = hallway;
	}

	public void setUpHallway(IHallwayContainerSP hallway) {
		upHallway = hallway;
	}

	public void setDownHallway(IHallwayContainerSP hallway) {
		downHallway = hallway;
	}

	public IHallwayContainerSP getRightHallway() {
		return rightHallway;
	}

	public IHallwayContainerSP getLeftHallway() {
		return leftHallway;
	}

	public IHallwayContainerSP getUpHallway() {
		return upHallway;
	}

	public IHallwayContainerSP getDownHallway() {
		return downHallway;
	}

	public bool isDividedVertically() {
		return vertical;
	}

	public void setDividedVertical(bool vertical) {
		this.vertical = vertical;
	}

	public bool isLeaf() {
		if (this.left == null && this.right == null) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Widens the cell by wallWidth + hallwayWidth/2 at both ends: y 10, height 5, wall 1 and
	/// hallway 1 give [8.5, 16.5].
	/// </summary>
	public IIntervalSP getFullInterval(float wallWidth, float hallwayWidth, bool vertical) {
		if (vertical) {
			return new IntervalSP(position.y - (wallWidth + hallwayWidth / 2), position.y + height + (wallWidth + hallwayWidth / 2));
		}
		else {
			return new IntervalSP(position.x - (wallWidth + hallwayWidth / 2), position.x + width + wallWidth + hallwayWidth / 2);
		}
	}

	/// <summary>
	/// Returns the narrowed interval only when the side being checked has no hallway. On the
	/// vertical axis the left side checks rightHallway and the right side checks leftHallway; on
	/// the other axis they check downHallway and upHallway. Otherwise it returns [0, 0]. A cell
	/// narrower than twice the margin gets swapped ends rather than becoming empty: height 2 with
	/// wall 1 and hallway 1 yields [y+0.5, y+1.5].
	/// </summary>
	public IIntervalSP getIntervalWithoutErrorsBySide(float wallWidth, float hallwayWidth, bool vertical, bool isLeftSide) {
		if (vertical) {
			if ((isLeftSide && rightHallway == null) || (!isLeftSide && leftHallway == null)) {
				return new IntervalSP(position.y + wallWidth + hallwayWidth / 2, position.y + height - (wallWidth + hallwayWidth / 2));
			}
		}
		else {
			if ((isLeftSide && downHallway == null) || (!isLeftSide && upHallway == null)) {
				return new IntervalSP(position.x + wallWidth + hallwayWidth / 2, position.x + width - (wallWidth + hallwayWidth / 2));
			}
		}

		return new IntervalSP();
	}

	public IIntervalSP getIntervalWithoutErrors(float wallWidth, float hallwayWidth, bool vertical) {
		if (vertical) {
			return new IntervalSP(position.y + wallWidth + hallwayWidth / 2, position.y + height - (wallWidth + hallwayWidth / 2));
		}
		else {
			return new IntervalSP(position.x + wallWidth + hallwayWidth / 2, position.x + width - (wallWidth + hallwayWidth / 2));
		}
	}

	public IIntervalSP getInterval(bool vertical) {
		if (vertical) {
			return new IntervalSP(position.y, position.y + height);
		}
		else {
			return new IntervalSP(position.x, position.x + width);
		}
	}



	/// <summary>
	/// A leaf contributes only itself; the visited-hallway list is not touched here.
	/// </summary>
	public void getOthers(ISpacePartitioningNode node, ref List<IHallwayContainerSP> visitedHallways, ref List<ISpacePartitioningNode> others) {
		others.Add(this);
	}

	/// <summary>
	/// Links the hallway on the side facing the left neighbour. A vertical split uses the left edge
	/// at y = connectionPoint, and a horizontal split uses the top edge at y + height.
	/// </summary>
	public Vector2 getConnectionPointRightSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway) {
		if (verticallyDivided) {
			leftHallway = hallway;
			return new Vector2(position.x, connectionPoint);
		}
		else {
			upHallway = hallway;
			return new Vector2(connectionPoint, position.y + height);
		}
	}

	/// <summary>
	/// Mirror of the right-side method, using the right edge at x + width or the bottom edge at y.
	/// </summary>
	public Vector2 getConnectionPointLeftSideAndConnect(bool verticallyDivided, float connectionPoint, IHallwayContainerSP hallway) {
		if (verticallyDivided) {
			rightHallway = hallway;
			return new Vector2(position.x + width, connectionPoint);
		}
		else {
			downHallway = hallway;
			return new Vector2(connectionPoint, position.y);
		}
	}

	/// <summary>
	/// Midpoint of the shorter gap between the two nodes along the chosen axis. The swapping
	/// constructor keeps both gap lengths non-negative.
	/// </summary>
	public float getMiddlePoint(ISpacePartitioningNode node, bool verticallyDivided) {
		float max, min;
		float endA, startA, endB, startB;

		if (verticallyDivided) {
			endA = this.getHeight() + this.getPosition().y;
			startA = this.getPosition().y;
			endB = node.getHeight() + node.getPosition().y;
			startB = node.getPosition().y;
		}
		else {
			endA = this.getWidth() + this.getPosition().x;
			startA = this.getPosition().x;

			endB = node.getWidth() + node.getPosition().x;
			startB = node.getPosition().x;


		}

		IIntervalSP intervalAB = new IntervalSP(endA, startB);
		IIntervalSP intervalBA = new IntervalSP(endB, startA);

		//interval with less length
		if (intervalAB.getLength() < intervalBA.getLength()) {
			return intervalAB.getMiddlePoint();
		}

		return intervalBA.getMiddlePoint();
	}

	/// <summary>
	/// Each side gives one full wall, or two segments leaving a hallwayWidth gap centred on the
	/// hallway end. Left and down use the hallway end point, while right and up use its start
	/// point. Bottom and top walls start at x + wallWidth and are 2 * wallWidth shorter, so corners
	/// are not covered twice. Example: y 0, height 10, hallway 1 and a left hallway ending at y 4
	/// give segments of 3.5 from y 0 and 5.5 from y 4.5.
	/// </summary>
	public List<IWallDefinition> getWalls(float hallwayWidth, float wallWidth) {
		List<IWallDefinition> result = new List<IWallDefinition>();
		if (leftHallway == null) {
			result.Add(new WallDefiniton(position, wallWidth, height));
		}
		else {
			result.Add(new WallDefiniton(position, wallWidth, leftHallway.getEndPoint().y - hallwayWidth / 2 - position.y));
			result.Add(new WallDefiniton(new Vector2(position.x, leftHallway.getEndPoint().y + hallwayWidth / 2), wallWidth, position.y + height - (leftHallway.getEndPoint().y + hallwayWidth / 2)));
		}
		if (rightHallway == null) {
			result.Add(new WallDefiniton(new Vector2(position.x + width - wallWidth, position.y), wallWidth, height));
		}
		else {
			result.Add(new WallDefiniton(new Vector2(position.x + width - wallWidth, position.y), wallWidth, rightHallway.getStartPoint().y - hallwayWidth / 2 - position.y));
			result.Add(new WallDefiniton(new Vector2(position.x + width - wallWidth, rightHallway.getStartPoint().y + hallwayWidth / 2), wallWidth, position.y + height - (rightHallway.getStartPoint().y + hallwayWidth / 2)));
		}
		if (downHallway == null) {
			result.Add(new WallDefiniton(new Vector2(position.x + wallWidth, position.y), width - 2 * wallWidth, wallWidth));
		}
		else {
			result.Add(new WallDefiniton(new Vector2(position.x + wallWidth, position.y), downHallway.getEndPoint().x - hallwayWidth / 2 - (position.x + wallWidth), wallWidth));
			result.Add(new WallDefiniton(new Vector2(downHallway.getEndPoint().x + hallwayWidth / 2, position.y), width + position.x - wallWidth - (downHallway.getEndPoint().x + hallwayWidth / 2), wallWidth));
		}
		if (upHallway == null) {
			result.Add(new WallDefiniton(new Vector2(position.x + wallWidth, position.y + height - wallWidth), width - 2 * wallWidth, wallWidth));
		}
		else {
			result.Add(new WallDefiniton(new Vector2(position.x + wallWidth, position.y + height - wallWidth), upHallway.getStartPoint().x - hallwayWidth / 2 - (position.x + wallWidth), wallWidth));
			result.Add(new WallDefiniton(new Vector2(upHallway.getStartPoint().x + hallwayWidth / 2, position.y + height - wallWidth), width + position.x - wallWidth - (upHallway.getStartPoint().x + hallwayWidth / 2), wallWidth));

		}


		return result;
	}

	public string print() {
		// Outside debug mode no text is built.
		if (!DebugInfo.isDebug()) {
			return string.Empty;
		}
		return "node:[" + this.position.x + "," + this.position.y + "] size:[" + this.width + "," + this.height + "]";
	}

	/// <summary>
	/// Scores each node from index by its overlap with this one on the axis, but stops at the first
	/// score of 0 or more. Touching or overlapping nodes therefore win in list order; if none
	/// touch, the smallest gap wins. Returns null when index is past the end.
	/// </summary>
	public ISpacePartitioningNode getTheNearestNode(bool verticallyDivided, List<ISpacePartitioningNode> list, int index) {

		float maxLength = float.MinValue;
		float length;
		ISpacePartitioningNode result = null;


		for (int i = index; i < list.Count; i++) {
			length = list[i].getInterval(verticallyDivided).basicIntersect(this.getInterval(verticallyDivided));
			if (length > maxLength) {
				result = list[i];
				maxLength = length;
				if (length >= 0) {
					break;
				}
			}
		}

		return result;
	}

	public void addHeapOfGold() {
		if (roomObjects == null) {
			roomObjects = new List<IRoomObject>();
		}
		roomObjects.Add(new GoldObject());
	}
	public void addPortal() {
		if (roomObjects == null) {
			roomObjects = new List<IRoomObject>();
		}
		roomObjects.Add(new PortalObject());
	}
	public void addPlayer(int totalNumberOfGold) {
		if (roomObjects == null) {
			roomObjects = new List<IRoomObject>();
		}
		roomObjects.Add(new PlayerObject(totalNumberOfGold));
	}
	public void addKey(int keyID) {
		if (roomObjects == null) {
			roomObjects = new List<IRoomObject>();
		}
		roomObjects.Add(new KeyObject(keyID));
	}

	/// <summary>
	/// With no objects added this returns a fresh list that is not stored, so anything added to it
	/// is lost.
	/// </summary>
	public List<IRoomObject> getRoomObjects() {
		if (roomObjects == null) {
			return new List<IRoomObject>();
		}
		return roomObjects;
	}

	/// <summary>
	/// The interior inside the walls: inset by wallWidth on each side, so each size shrinks by 2 *
	/// wallWidth.
	/// </summary>
	public IEmptySpaceDefinition getEmptySpace(float wallWidth) {
		return EmptySpaceDefinition.getInstance(new Vector2(position.x + wallWidth, position.y + wallWidth), width - 2 * wallWidth, height - 2 * wallWidth);
	}

	public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth) {
		return null;
	}

	public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth, bool placeAnyWhere) {
		return null;
	}

	/// <summary>
	/// Entries are ordered left, right, up, down. Each is the lower edge of the door gap (hallway
	/// centre minus half the width), or -1 when that side has no hallway.
	/// </summary>
	public float[] getDoorPositions(float hallwayWidth, float wallWidth) {
		float[] result = new float[4];


		if (leftHallway == null) {
			result[0] = -1;
		}
		else {
			result[0] = leftHallway.getEndPoint().y - hallwayWidth / 2;
		}
		if (rightHallway == null) {
			result[1] = -1;
		}
		else {
			result[1] = rightHallway.getStartPoint().y - hallwayWidth / 2;
		}

		if (upHallway == null) {
			result[2] = -1;
		}
		else {
			result[2] = upHallway.getStartPoint().x - hallwayWidth / 2;
		}
		if (downHallway == null) {
			result[3] = -1;
		}
		else {
			result[3] = downHallway.getEndPoint().x - hallwayWidth / 2;
		}

		return result;
	}

	public float getRoomWidth() {
		return this.width;
	}

	public float getRoomHeight() {
		return this.height;
	}

	public Vector2 getRoomPosition() {
		return this.position;
	}
}
