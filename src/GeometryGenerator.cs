/*
 * Turns the laid-out grid of activity nodes into room rectangles and hallway endpoints in world
 * units. One pass visits every cell. Each room node gets a random size, centred in its cell. Each
 * hallway attached to that room gets its endpoint on the matching wall. Where a neighbour is an
 * empty hallway cell, the hallway's far end is moved to a cell edge, crossing runs of empty cells
 * to the left and upward. Finished hallways are appended to the caller's list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Geometry Generator creates geometry basing on graph.
/// </summary>
public class GeometryGenerator : IGeometryGenerator {

	/// <summary>
	/// columnWidth and columnHeight are the world size of one grid cell. A cell index times this
	/// size gives the cell's lower or left edge, and hallway far ends are placed on these edges.
	/// </summary>
	private int columnWidth;
	private int columnHeight;

	/// <summary>
	/// Room sizes are drawn from these bounds for each cell; a room smaller than its cell is
	/// centred inside it.
	/// </summary>
	private int minWidth;
	private int minHeight;

	private int maxWidth;
	private int maxHeight;

	private float wallWidth;
	private float hallwayWidth;

	private ILevelPRNG rnd;

	private Dictionary<char, string> roomObjectsByID;

	/// <summary>
	/// Initialize GeometryGenerator.
	/// <para>Set maximal and minimal size of room.</para>
	/// </summary>
	/// <param name="minWidth">minimal width of room</param>
	/// <param name="minHeight">minimal height of room</param>
	/// <param name="maxWidth">maximal width of room</param>
	/// <param name="maxHeight">maximal height of room</param>
	/// <param name="rnd">random generator</param>
	public GeometryGenerator(int columnWidth, int columnHeight, int minWidth, int minHeight, int maxWidth, int maxHeight, ILevelPRNG rnd, float wallWidth, float hallwayWidth) {
		this.columnWidth = columnWidth;
		this.columnHeight = columnHeight;
		this.minWidth = minWidth;
		this.minHeight = minHeight;
		this.maxWidth = maxWidth;
		this.maxHeight = maxHeight;
		this.rnd = rnd;
		this.wallWidth = wallWidth;
		this.hallwayWidth = hallwayWidth;
	}

	/// <summary>
	/// Constructs the geometry from grid.
	/// </summary>
	/// <param name="grid2D">grid</param>
	/// <param name="hallways">hallways</param>
	public void constructRoomGeometry(ref IActivityVertex[][] grid2D, ref List<IhallwayGB> hallways) {
		// The outer index is the column (world x) and the inner index is the row (world y); each
		// column array may have its own length.
		for (int x = 0; x < grid2D.Length; x++) {
			for (int y = 0; y < grid2D[x].Length; y++) {
				// compute rand house height
				float roomWidth = rnd.getRandomInt(minWidth, maxWidth);
				float roomHeight = rnd.getRandomInt(minHeight, maxHeight);
				// height and position computed
				float posY = y*columnHeight + (columnHeight - roomHeight)/2f;
				float posX = x*columnWidth + (columnWidth - roomWidth)/2f;
				IActivityVertex node = grid2D[x][y];
				if (node != null && !node.isEmptyHallway()) {
					node.setRoomSize(roomWidth, roomHeight);
					node.setXPosition(posX);
					node.setYPosition(posY);
					IhallwayGB leftHallway = node.getLeftHallway();
					IhallwayGB rightHallway = node.getRightHallway();
					IhallwayGB upHallway = node.getUpHallway();
					IhallwayGB downHallway = node.getDownHallway();

					if (leftHallway != null) {
						// The point on this room's wall is the start when the hallway leaves this
						// node and the end otherwise; the opposite end is set here only when the
						// neighbour is an empty hallway.
						if (leftHallway.isDirectedOut(node)) {
							leftHallway.setStartPosition(new Vector2(posX, posY + roomHeight/2f));
						} else {
							leftHallway.setEndPosition(new Vector2(posX, posY + roomHeight/2f));
						}
						//get nearest node
						IActivityVertex searchNode = node.getLeftNode();
						// Walks left over consecutive empty cells to reach the edge of the next
						// room's cell. For x 4, with empty cells at 3 and 2 and a room at 1,
						// levelLength is 2 and the far end is (4-2)*8 = 16.
						if (searchNode.isEmptyHallway()) {
							int levelLength = 1;
							while (searchNode.getLeftNode() != null) {
								searchNode = searchNode.getLeftNode();
								if (!searchNode.isEmptyHallway()) {
									break;
								}
								levelLength++;// also count the one right behind
							}
							if (leftHallway.isDirectedOut(node)) {
								leftHallway.setEndPosition(new Vector2((x-levelLength)*columnWidth, posY + roomHeight/2f));
							} else {
								leftHallway.setStartPosition(new Vector2((x-levelLength)*columnWidth, posY + roomHeight/2f));
							}
						}
						hallways.Add(leftHallway);
					}
					if (rightHallway != null) {
						if (rightHallway.isDirectedOut(node)) {
							rightHallway.setStartPosition(new Vector2(posX + roomWidth, posY + roomHeight/2f));
						} else {
							rightHallway.setEndPosition(new Vector2(posX + roomWidth, posY + roomHeight/2f));
						}

						//get nearest node
						IActivityVertex searchNode = node.getRightNode();
						// Right and down hallways stop at this cell's own edge, and they are added
						// to the list only when the neighbour is an empty hallway.
						if (searchNode.isEmptyHallway()) {
							if (rightHallway.isDirectedOut(node)) {
								rightHallway.setEndPosition(new Vector2((x+1)*columnWidth, posY + roomHeight/2f));
							} else {
								rightHallway.setStartPosition(new Vector2((x+1)*columnWidth, posY + roomHeight/2f));
							}
							hallways.Add(rightHallway);
						}
					}
					if (upHallway != null) {
						if (upHallway.isDirectedOut(node)) {
							upHallway.setStartPosition(new Vector2(posX + roomWidth/2f, posY + roomHeight));
						} else {
							upHallway.setEndPosition(new Vector2(posX + roomWidth/2f, posY + roomHeight));
						}

						//get nearest node
						IActivityVertex searchNode = node.getUpNode();
						// The same walk upward: for y 2, with one empty cell at row 3 and a room
						// at row 4, levelLength is 1 and the far end is 3*8 + 8 = 32, the bottom
						// of row 4.
						if (searchNode.isEmptyHallway()) {
							int levelLength = 1;
							while (searchNode.getUpNode() != null) {
								searchNode = searchNode.getUpNode();
								if (!searchNode.isEmptyHallway()) {
									break;
								}
								levelLength++;// also count the one right behind
							}
							if (upHallway.isDirectedOut(node)) {
								upHallway.setEndPosition(new Vector2(posX + roomWidth/2f, (y+1)*columnHeight + levelLength*columnHeight));
							} else {
								upHallway.setStartPosition(new Vector2(posX + roomWidth/2f, (y+1)*columnHeight + levelLength*columnHeight));
							}
						}
						hallways.Add(upHallway);
					}
					if (downHallway != null) {
						if (downHallway.isDirectedOut(node)) {
							downHallway.setStartPosition(new Vector2(posX + roomWidth/2f, posY));
						} else {
							downHallway.setEndPosition(new Vector2(posX + roomWidth/2f, posY));
						}

						//get nearest node
						IActivityVertex searchNode = node.getDownNode();
						if (searchNode.isEmptyHallway()) {
							if (downHallway.isDirectedOut(node)) {
								// y*columnHeight is the bottom edge of this node's own cell.
								downHallway.setEndPosition(new Vector2(posX + roomWidth/2f, y*columnHeight));
							} else {
								downHallway.setStartPosition(new Vector2(posX + roomWidth/2f, y*columnHeight));
							}
							hallways.Add(downHallway);
						}
					}
				}
			}
		}
	}
}
