using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Game based direction algorithm. Singleton.
/// </summary>
public class DownDirectionGB : IDirectionGB {

	/// <summary>
	/// Shared instance returned by getInstance; the public constructor still allows extra
	/// instances, so compare directions with the instance from getInstance.
	/// </summary>
	private static DownDirectionGB downDirection;

	public DownDirectionGB() { }

	/// <summary>
	/// gets the singleton of DownDirection.
	/// </summary>
	/// <returns>DownDirectionGB</returns>
	public static IDirectionGB getInstance() {
		// Lazy creation with no locking, so the first call should come from a single thread.
		if (downDirection == null) {
			downDirection = new DownDirectionGB();
		}
		return downDirection;
	}

	/// <summary>
	/// Adds node to graph in direction of down
	/// </summary>
	/// <param name="node">actual node that will be connected with nextNode</param>
	/// <param name="nextNode">node that is placed to actualNode</param>
	public override void placeToDirection(IActivityVertex node, IActivityVertex nextNode) {
		// One hallway object is shared by both nodes, so node's down side and nextNode's up side
		// always refer to the same hallway.
		IhallwayGB hallway = new StraightHallwayGB(node, nextNode);
		node.setDownHallway(hallway);
		nextNode.setUpHallway(hallway);
		DebugInfo.warning("actualNode: " + node.getFullID() + " , nextNode: " + nextNode.getFullID() + " , placeToDirection: " + this);
	}

	/// <summary>
	/// Determines all available directions of ActualNode. 
	/// Actually the only directions that are not used -> left, actual, right.
	/// </summary>
	/// <param name="actualNode">node that the available directions will be computed</param>
	/// <returns>list of available directions</returns>
	public override List<IDirectionGB> getAllAvailableDirections(IActivityVertex actualNode) {
		List<IDirectionGB> directions = new List<IDirectionGB>();
		// Up is never offered, because it is the side a downward walk enters from; only left, down
		// and right are candidates.
		if (actualNode.getLeftHallway() == null) {
			directions.Add(LeftDirectionGB.getInstance());
		}
		if (actualNode.getDownHallway() == null) {
			directions.Add(getInstance());
		}
		if (actualNode.getRightHallway() == null) {
			directions.Add(RightDirectionGB.getInstance());
		}
		return directions;
	}

	/// <summary>
	/// Main method for join point. JoinPoint joins more than one predecessor to one node.
	/// </summary>
	/// <param name="actualNode">node that will be joinPoint</param>
	/// <param name="actualDirectedIn">list of nodes that actualNode will connect to actualNode</param>
	/// <param name="directionsFromPredecessor">connections to actualNode to all predecessors</param>
	/// <param name="graph">which graph</param>
	public override void placeJoinPoint(IActivityVertex actualNode, List<IActivityVertex> actualDirectedIn, List<IDirectionGB.DirectionEnumGB?> directionsFromPredecessor, ref IGraph graph) {
		for (int i = 0; i < actualDirectedIn.Count; i++) {
			// A null entry means that predecessor is not connected through this join point and is
			// skipped.
			if (directionsFromPredecessor[i] != null) {
				switch (directionsFromPredecessor[i]) {
					case IDirectionGB.DirectionEnumGB.Left:
						// create empty
						IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
						graph.addNumberOfActivities(1);
						break;
					case IDirectionGB.DirectionEnumGB.Down:
						// A predecessor coming from down is linked with a plain straight hallway,
						// so no extra activity is counted.
						placeToDirection(actualDirectedIn[i], actualNode);
						break;
					case IDirectionGB.DirectionEnumGB.Right:
						IDirectionGB.connectToJoinPointWithEmpty(actualNode, this, IDirectionGB.getDirectionByEnum(directionsFromPredecessor[i]), actualDirectedIn[i]);
						graph.addNumberOfActivities(1);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Place node by the number of descendant/successors
	/// <para>1 = place to opposite direction</para>
	/// <para>2 = one place to actual, other to some direction</para>
	/// <para>3 = one place to opposite, other two to some other direction</para>
	/// </summary>
	/// <param name="actualNode">node that needs to be placed</param>
	/// <param name="byDescendant">list of nodes that need to be placed</param>
	/// <param name="allDirections">list of all directions that can be choosen</param>
	/// <param name="rnd">random number generator</param>
	protected override void placeNodesbyDescendant(IActivityVertex actualNode, List<IActivityVertex> byDescendant, ref List<IDirectionGB> allDirections, ILevelPRNG rnd) {
		// Any count other than one, two or three places nothing, but the loop after the switch
		// still sets this direction on every descendant.
		switch (byDescendant.Count) {
			case 1:
				// actual direction will be minus, down direction will be first elements
				int randPosition = rnd.getRandomInt(allDirections.Count - 1); // counts as direction is in collection
				allDirections[randPosition].placeToDirection(actualNode, byDescendant[0]);
				allDirections.RemoveAt(randPosition);
				break;
			case 2:
				// With down alone free, one empty node below branches left and down.
				if (allDirections.Count == 1 && allDirections.Contains(this)) {
					IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, LeftDirectionGB.getInstance(), this, byDescendant[0], byDescendant[1]);
					allDirections.Remove(this);
				} else if (allDirections.Contains(this)) { // if down direction, place the same direction
					// Two neighbouring entries are used, so the start index leaves room for index
					// + 1; with three directions the pair starts at 0 or 1.
					int randPosition2 = rnd.getRandomInt(allDirections.Count - 2);
					allDirections[randPosition2].placeToDirection(actualNode, byDescendant[0]);
					allDirections[randPosition2+1].placeToDirection(actualNode, byDescendant[1]);
					// Removing the same index twice drops both used entries, because the second
					// shifts down after the first removal.
					allDirections.RemoveAt(randPosition2);
					allDirections.RemoveAt(randPosition2);
				} else {
					// do as before
					IDirectionGB dir;
					// Left is preferred; right is used only when left is already taken.
					if (allDirections.Contains(LeftDirectionGB.getInstance())) {
						dir = LeftDirectionGB.getInstance();
					} else {
						if (!allDirections.Contains(RightDirectionGB.getInstance())) {
							DebugInfo.error("!allDirections.Contains(RightDirectionGB.getInstance())");
						}
						dir = RightDirectionGB.getInstance();
					}
					// Both descendants hang off one empty node placed in dir, so only dir is used
					// up.
					IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, dir, byDescendant[0], byDescendant[1]);
					allDirections.Remove(dir);
				}
				break;
			case 3:
				// if there is upNode, place via availableDir indexes
				if (actualNode.getUpNodeDirIn() != null) {
					// With an up node the first three available directions are used in list order,
					// so the list must hold at least three entries.
					for (int i = 0; i < 3; i++) {
						allDirections[i].placeToDirection(actualNode, byDescendant[i]);
					}
					for (int i = 0; i < 3; i++) {
						allDirections.RemoveAt(0);
					}
				} else {
					// Without an up node the first descendant goes straight down and the other two
					// share an empty node to the side.
					placeToDirection(actualNode, byDescendant[0]);
					allDirections.Remove(this);
					// do as before
					IDirectionGB dir;
					if (allDirections.Contains(LeftDirectionGB.getInstance())) {
						dir = LeftDirectionGB.getInstance();
					} else {
						if (!allDirections.Contains(RightDirectionGB.getInstance())) {
							DebugInfo.error("!allDirections.Contains(DownDirectionGB.getInstance())");
						}
						dir = RightDirectionGB.getInstance();
					}
					IDirectionGB.placeEmptyWithTwoDirectedOut(actualNode, this, dir, byDescendant[1], byDescendant[2]);
					allDirections.Remove(dir);
				}
				break;
		}
		for (int i = 0; i < byDescendant.Count; i++) {
			byDescendant[i].setDirection(this);
		}
	}

	/// <summary>
	/// Return a direction that is opposite to this direction.
	/// </summary>
	/// <returns>opposite direction to this direction</returns>
	public override IDirectionGB getOppositeDirection() {
		return UpDirectionGB.getInstance();
	}

	/// <summary>
	/// Gets hallway of ActualNode by direction.
	/// </summary>
	/// <param name="activityNode">node that direction will be observed</param>
	/// <returns>hallway of direction</returns>
	public override IhallwayGB getHallwayByDirection(IActivityVertex activityNode) {
		return activityNode.getDownHallway();
	}

	/// <summary>
	/// Gets shift length in actual direction and opposite direction.
	/// </summary>
	/// <param name="newPosition">new Position before placing node</param>
	/// <param name="shiftLengthDir">length in actual direction</param>
	/// <param name="shiftLengthOppositeDir">length in opposite direction</param>
	/// <param name="gridObject">grid object that is actually used</param>
	public override void getLengths(Vector2Int newPosition, out int shiftLengthDir, out int shiftLengthOppositeDir, ref IGrid2D gridObject) {
		int startPosX = newPosition.getX();
		int startPosY = newPosition.getY();
		shiftLengthDir = 0;
		shiftLengthOppositeDir = 0;
		// Counts occupied cells from newPosition downwards until the first empty one; the count
		// includes newPosition, so it is 0 when that cell is empty.
		while (!gridObject.isEmpty(startPosX, startPosY)) {
			shiftLengthDir++;
			startPosY--;
		}
		startPosY = newPosition.getY();
		// Counted again from the same start upwards, so a filled start cell is counted in both
		// lengths.
		while (!gridObject.isEmpty(startPosX, startPosY)) {
			shiftLengthOppositeDir++;
			startPosY++;
		}
	}

	/// <summary>
	/// Gets the new position that the currently observed node in BFS is placed in grid.
	/// 
	/// </summary>
	/// <param name="x">x position of node that is going to be placed.</param>
	/// <param name="y">y position of node that is going to be placed.</param>
	/// <returns>new position that node will be placed</returns>
	public override Vector2Int getShiftPosition(int x, int y) {
		// Down is one step toward a smaller y, so (3, 5) becomes (3, 4).
		return new Vector2Int(x, --y);
	}

	/// <summary>
	/// Creates space to grid in actual direction (DownDirection). The space is created by moving all nodes in direction (DownDirection).
	/// <para>The creation of space is important even if we have empty hallways, because we need them to be not null in grid.</para>
	/// </summary>
	/// <param name="newPosition">new position</param>
	/// <param name="shiftLengthDir">shift length</param>
	/// <param name="gridObject">which grid</param>
	/// <param name="lastOutNodes">out parameter to get all out nodes in DF</param>
	public override void createSpace(Vector2Int newPosition, int shiftLengthDir, ref IGrid2D gridObject, bool addEmptyHallways, out Stack<IActivityVertex> lastOutNodes) {
		int startPosX = newPosition.getX();
		int startPosY = newPosition.getY();
		int x = startPosX;
		// Starts at the bottom of the occupied run; for newPosition y 5 and shift length 3, rows
		// 3, 4 and 5 are processed in that order, each pushed one row down.
		int y = -shiftLengthDir + startPosY + 1;//+ 1 because we need to pushActualRow - affected by shiftLengthDir
		Stack<IActivityVertex> actualRow = new Stack<IActivityVertex>();
		Stack<IActivityVertex> nextRow = new Stack<IActivityVertex>();
		IActivityVertex leftNode, rightNode;
		// A node reached both as a row neighbour and through an up link would otherwise be shifted
		// twice.
		List<IActivityVertex> movedNode = new List<IActivityVertex>(); //here we store moved nodes, because we want to prevent moving the same node twice
		while (y <= startPosY) { // iterate all rows from top row to bottom row
			//first top row
			actualRow.Push(gridObject.getPosition(x, y));
			while (actualRow.Count > 0) { // in each row pop all nodes and move them to direction of this class
				IActivityVertex n = actualRow.Pop();
				if (movedNode.Contains(n)) {
					continue;
				}
				// Moving the current node may start a nested shift; the nodes it moves go onto
				// actualRow so they are handled in this same row.
				placeToGrid(n, (int)n.getXPosition(), y, ref gridObject, false, ref actualRow);
				movedNode.Add(n);
				leftNode = n.getLeftNode();
				rightNode = n.getRightNode();
				// The up node is queued for the next row only if it sits in another column than
				// the start column.
				if (n.getUpNode() != null && n.getUpNode().isPlaced() && x != n.getXPosition()) {
					nextRow.Push(n.getUpNode());
				}
				while (leftNode != null) {
					// Skips neighbours already one row lower, which have been moved by a nested
					// shift.
					if (leftNode.isPlaced() && ((int)leftNode.getYPosition() != y - 1) && !movedNode.Contains(leftNode)) {
						placeToGrid(leftNode, (int)leftNode.getXPosition(), y, ref gridObject, false, ref actualRow);
						if (leftNode.getUpNode() != null && leftNode.getUpNode().isPlaced()) {
							nextRow.Push(leftNode.getUpNode());
						}
						
					}
					movedNode.Add(leftNode);
					leftNode = leftNode.getLeftNode();
				}
				while (rightNode != null) {
					if (rightNode.isPlaced() && ((int)rightNode.getYPosition() != y - 1) && !movedNode.Contains(rightNode)) {
						placeToGrid(rightNode, (int)rightNode.getXPosition(), y, ref gridObject, false, ref actualRow);
						if (rightNode.getUpNode() != null && rightNode.getUpNode().isPlaced()) {
							nextRow.Push(rightNode.getUpNode());
						}
						
					}
					movedNode.Add(rightNode);
					rightNode = rightNode.getRightNode();
				}
			}
			y++;
			actualRow = nextRow;
			nextRow = new Stack<IActivityVertex>();
		}
		// out nodes to make Hallways in DF traversal
		lastOutNodes = actualRow;
	}

	/// <summary>
	/// Sets node hallways.
	/// </summary>
	/// <param name="hallwayNode">hallway node</param>
	/// <param name="node1">node</param>
	/// <param name="node2">nextNode</param>
	public override void setNodeHallways(IActivityVertex hallwayNode, IActivityVertex node1, IActivityVertex node2) {
		// The path node1, hallwayNode, node2 becomes two straight hallways stacked downwards, with
		// each hallway shared by the two nodes it joins.
		IhallwayGB downHallway = new StraightHallwayGB(node1, hallwayNode);
		IhallwayGB downHallway2 = new StraightHallwayGB(hallwayNode, node2);
		node1.setDownHallway(downHallway);
		hallwayNode.setUpHallway(downHallway);

		hallwayNode.setDownHallway(downHallway2);
		node2.setUpHallway(downHallway2);
	}

	/// <summary>
	/// Places the final joint point. Joint point is placed here and also move the joinPoint to the grid.
	/// <para>After all moves we need to set position to the node.</para>
	/// <para>We need to move all nodes that are before final joint point in opposite direction and create empty hallways.</para>
	/// <para>Finding direction is done by observing direction that the node is placed in grid.</para>
	/// </summary>
	/// <param name="joinPoint">joint point that is used for placing</param>
	/// <param name="gridObject">grid that will be joinPoint place to</param>
	public override void placeFinalJoinPoint(IActivityVertex joinPoint, ref IGrid2D gridObject) {
		IActivityVertex upNode = joinPoint.getUpNodeDirIn();
		IActivityVertex rightNode = joinPoint.getRightNodeDirIn();
		IActivityVertex leftNode = joinPoint.getLeftNodeDirIn();
		// Starts at int.MaxValue so the first existing predecessor sets the lowest row, and the
		// join point goes one row under it.
		int newPosY = int.MaxValue;
		if (upNode != null && newPosY > upNode.getYPosition()) {
			newPosY = (int)upNode.getYPosition();
		}
		if (rightNode != null && newPosY > rightNode.getYPosition()) {
			newPosY = (int)rightNode.getYPosition();
		}
		if (leftNode != null && newPosY > leftNode.getYPosition()) {
			newPosY = (int)leftNode.getYPosition();
		}
		newPosY--;
		// The up predecessor gives the column; without one the join point goes beside its left or
		// right predecessor.
		int newPosX = upNode != null ? (int)upNode.getXPosition() : leftNode != null ? (int)leftNode.getXPosition() + 1 : (int)rightNode.getXPosition() - 1;
		//position set
		joinPoint.setXPosition(newPosX);
		joinPoint.setYPosition(newPosY);
		//empty hallways set
		if (upNode != null) {
			placeEmptyNodesBetweenNodes(upNode, joinPoint, ref gridObject);
		}
		//move of nodes to Direction
		if (!gridObject.isEmpty(newPosX, newPosY)) {
			// Only shifts cells when the target cell is filled; otherwise the join point is placed
			// straight into it.
			IDirectionGB.createSpace(joinPoint, this, new Vector2Int(newPosX, newPosY), ref gridObject, true);
		}
		gridObject.place(newPosX, newPosY, joinPoint);

		// A side predecessor not yet on the join row is moved down to it and the gap above it is
		// filled with empty nodes, so all predecessors end on one row.
		if (rightNode != null && gridObject.getPosition((int)rightNode.getXPosition(), newPosY) != rightNode) {
			gridObject.remove((int)rightNode.getXPosition(), (int)rightNode.getYPosition());
			rightNode.setYPosition(newPosY);
			placeEmptyNodesBetweenNodes(rightNode.getUpNode(), rightNode, ref gridObject);
			if (!gridObject.isEmpty((int)rightNode.getXPosition(), newPosY)) {
				IDirectionGB.createSpace(rightNode, this, new Vector2Int((int)rightNode.getXPosition(), newPosY), ref gridObject, true);
			}
			gridObject.place((int)rightNode.getXPosition(), newPosY, rightNode);
		}
		if (leftNode != null && gridObject.getPosition((int)leftNode.getXPosition(), newPosY) != leftNode) {
			gridObject.remove((int)leftNode.getXPosition(), (int)leftNode.getYPosition());
			leftNode.setYPosition(newPosY);
			placeEmptyNodesBetweenNodes(leftNode.getUpNode(), leftNode, ref gridObject);
			if (!gridObject.isEmpty((int)leftNode.getXPosition(), newPosY)) {
				IDirectionGB.createSpace(leftNode, this, new Vector2Int((int)leftNode.getXPosition(), newPosY), ref gridObject, true);
			}
			gridObject.place((int)leftNode.getXPosition(), newPosY, leftNode);
		}
	}

	/// <summary>
	/// Empty nodes between two actual and nextNode
	/// </summary>
	/// <param name="startNode">actual node</param>
	/// <param name="endNode">nextNode</param>
	/// <param name="grid">grid that will be empty hallways placed</param>
	public override void placeEmptyNodesBetweenNodes(IActivityVertex startNode, IActivityVertex endNode, ref IGrid2D grid) {
		int startY = (int)startNode.getYPosition();
		int startX = (int)startNode.getXPosition();
		int endY = (int)endNode.getYPosition();
		int length = startY - endY;
		// Walks down from one row under startNode to one row above endNode. For start y 5 and end
		// y 2 it places empties at y 4 and 3.
		int y = startY - 1;
		IActivityVertex newEmpty;
		IActivityVertex lastNode = startNode;
		IhallwayGB hallway;
		IActivityFactory fc = ActivityFactory.getInstance();
		while (y > endY) {
			newEmpty = fc.createEmptyHallway();
			hallway = new StraightHallwayGB(lastNode, newEmpty);
			lastNode.setDownHallway(hallway);
			newEmpty.setUpHallway(hallway);
			//place node
			Vector2Int newPos = new Vector2Int(startX, y);
			if (!grid.isEmpty(startX, y)) {
				IDirectionGB.createSpace(newEmpty, this, newPos, ref grid, false);
			}
			//finally place
			grid.place(startX, y, newEmpty);
			y--;
			lastNode = newEmpty;
		}
		// The last node in the chain, startNode itself when the nodes are adjacent, is joined to
		// endNode.
		hallway = new StraightHallwayGB(lastNode, endNode);
		lastNode.setDownHallway(hallway);
		endNode.setUpHallway(hallway);

	}

	/// <summary>
	/// Moves node in direction if there is enough space.
	/// <para>Works with upNode in DF direction traversal, moving free space from the bottom upwards.</para>
	/// </summary>
	/// <param name="actualNode">actual node to move</param>
	/// <param name="gridObject">grid that is changed</param>
	public override void moveAllToDirection(IActivityVertex actualNode, ref IGrid2D gridObject) {
		// Moves only when the cells below the node and all its row neighbours are free; otherwise
		// nothing changes.
		int actualRow = (int)actualNode.getYPosition();
		bool free = gridObject.isEmpty((int)actualNode.getXPosition(), actualRow - 1);
		for (IActivityVertex n = actualNode.getRightNode(); n != null && free; n = n.getRightNode()) {
			free = gridObject.isEmpty((int)n.getXPosition(), actualRow - 1);
		}
		for (IActivityVertex n = actualNode.getLeftNode(); n != null && free; n = n.getLeftNode()) {
			free = gridObject.isEmpty((int)n.getXPosition(), actualRow - 1);
		}
		if (free) {
			gridObject.remove((int)actualNode.getXPosition(), actualRow);
			gridObject.place((int)actualNode.getXPosition(), actualRow - 1, actualNode);
			IActivityVertex rightNode = actualNode.getRightNode();
			IActivityVertex leftNode = actualNode.getLeftNode();
			// for all neighbours in the same row place them down by one if empty
			while (rightNode != null) {
				// The whole row of left and right neighbours moves down with the node, and each
				// neighbour's placed up node is pulled after it recursively.
				gridObject.place((int)rightNode.getXPosition(), actualRow - 1, rightNode);
				gridObject.remove((int)rightNode.getXPosition(), actualRow);
				if (rightNode.getUpNode() != null && rightNode.getUpNode().isPlaced()) {
					moveAllToDirection(rightNode.getUpNode(), ref gridObject);// recursion, since it moves from the bottom up
				}
				rightNode = rightNode.getRightNode();
			}
			while (leftNode != null) {
				gridObject.place((int)leftNode.getXPosition(), actualRow - 1, leftNode);
				gridObject.remove((int)leftNode.getXPosition(), actualRow);
				if (leftNode.getUpNode() != null && leftNode.getUpNode().isPlaced()) {
					moveAllToDirection(leftNode.getUpNode(), ref gridObject);
				}
				leftNode = leftNode.getLeftNode();
			}
			if (actualNode.getUpNode() != null && actualNode.getUpNode().isPlaced()) {
				moveAllToDirection(actualNode.getUpNode(), ref gridObject);
			}
		}
	}

	/// <summary>
	/// Moves all nodes to direction or creates hallway in direction.
	///  <para>Since this is the down direction, the observed node is the upNode.</para>
	/// </summary>
	/// <param name="newPosX">new position of x</param>
	/// <param name="newPosY">new position of y</param>
	/// <param name="gridObject">grid object that is move observed</param>
	/// <param name="upNode">nodes that are placed as neighbours of actualNode</param>
	/// <param name="addHallway">add new empty hallway</param>
	/// <param name="fc">factory that create new hallway</param>
	public override bool moveAllToDirectionOrCreateHallway(int newPosX, int newPosY, ref IGrid2D gridObject, IActivityVertex upNode, bool addHallway, IActivityFactory fc, IActivityVertex startNode) {
		IActivityVertex leftNode = upNode.getLeftNode();
		IActivityVertex rightNode = upNode.getRightNode();
		bool shouldMove = true;
		// Movement is blocked when the cell below any node in the row is filled or is the target
		// cell newPosX, newPosY being reserved.
		if ((upNode.isPlaced() && !gridObject.isEmpty((int)upNode.getXPosition(), (int)upNode.getYPosition() - 1)) || ((int)upNode.getXPosition() == newPosX && (int)upNode.getYPosition() - 1 == newPosY)) {
			shouldMove = false;
		}
		while (leftNode != null && shouldMove) {
			if ((leftNode.isPlaced() && !gridObject.isEmpty((int)leftNode.getXPosition(), (int)leftNode.getYPosition() - 1)) || ((int)leftNode.getXPosition() == newPosX && (int)leftNode.getYPosition() - 1 == newPosY)) {
				shouldMove = false;
				break;
			} else {
				leftNode = leftNode.getLeftNode();
			}
		}
		while (rightNode != null && shouldMove) {
			if ((rightNode.isPlaced() && !gridObject.isEmpty((int)rightNode.getXPosition(), (int)rightNode.getYPosition() - 1)) || ((int)rightNode.getXPosition() == newPosX && (int)rightNode.getYPosition() - 1 == newPosY)) {
				shouldMove = false;
				break;
			} else {
				rightNode = rightNode.getRightNode();
			}
		}
		leftNode = upNode.getLeftNode();
		rightNode = upNode.getRightNode();
		if (shouldMove) {
			List<IActivityVertex> upNodes = new List<IActivityVertex>();
			gridObject.remove((int)upNode.getXPosition(), (int)upNode.getYPosition());
			gridObject.place((int)upNode.getXPosition(), (int)upNode.getYPosition() - 1, upNode);
			if (upNode.getUpNode() != null && upNode.getUpNode().isPlaced()) {
				upNodes.Add(upNode.getUpNode());
			}
			while (leftNode != null) {
				if (leftNode.isPlaced()) {
					gridObject.remove((int)leftNode.getXPosition(), (int)leftNode.getYPosition());
					gridObject.place((int)leftNode.getXPosition(), (int)leftNode.getYPosition() - 1, leftNode);
					if (leftNode.getUpNode() != null && leftNode.getUpNode().isPlaced()) {
						upNodes.Add(leftNode.getUpNode());
					}
				}
				leftNode = leftNode.getLeftNode();
			}
			while (rightNode != null) {
				if (rightNode.isPlaced()) {
					gridObject.remove((int)rightNode.getXPosition(), (int)rightNode.getYPosition());
					gridObject.place((int)rightNode.getXPosition(), (int)rightNode.getYPosition() - 1, rightNode);
					if (rightNode.getUpNode() != null && rightNode.getUpNode().isPlaced()) {
						upNodes.Add(rightNode.getUpNode());
					}
				}
				rightNode = rightNode.getRightNode();
			}
			for (int i = 0; i < upNodes.Count; i++) {
				// The up nodes of each moved row follow recursively with addHallway true, so a
				// blocked row above gets an empty hallway node in the freed cell.
				moveAllToDirectionOrCreateHallway(newPosX, newPosY, ref gridObject, upNodes[i], true, fc, upNodes[i]);
			}
		} else {
			if (addHallway && gridObject.isEmpty((int)upNode.getXPosition(), (int)upNode.getYPosition() - 1)) {
				IActivityVertex emptyNode;
				// The empty node keeps the existing hallway direction: down when upNode leads out
				// downward, otherwise up from its down node.
				if (upNode.getDownNodeDirOut() != null) {
					emptyNode = fc.createEmptyHallway(getInstance(), upNode, upNode.getDownNode());
				} else {
					emptyNode = fc.createEmptyHallway(UpDirectionGB.getInstance(), upNode.getDownNode(), upNode);
				}
				gridObject.place((int)upNode.getXPosition(), (int)upNode.getYPosition() - 1, emptyNode);
			}
		}
		// The result is always false.
		return false; // ignores canSomething
	}

	/// <summary>
	/// Places activity node to grid on x, y position, use (to down direction -  x, y-1) and create space if needed.
	/// </summary>
	/// <param name="actualNode">node</param>
	/// <param name="x">position x</param>
	/// <param name="y">position</param>
	/// <param name="gridObject">grid</param>
	/// <param name="addEmptyHallways">empty hallways added</param>
	/// <param name="actualStack">actual stack that is needed for nodes that are moved</param>
	public override void placeToGrid(IActivityVertex actualNode, int x, int y, ref IGrid2D gridObject, bool addEmptyHallways, ref Stack<IActivityVertex> actualStack) {
		Stack<IActivityVertex> movedNodes = null;
		// A filled target cell below is freed first by shifting the whole occupied run under it
		// down.
		if (!gridObject.isEmpty(x, y - 1)) {
			int shiftLengthDir, shiftLengthOppositeDir;
			getLengths(new Vector2Int(x, y - 1), out shiftLengthDir, out shiftLengthOppositeDir, ref gridObject);
			createSpace(new Vector2Int(x, y - 1), shiftLengthDir, ref gridObject, false, out movedNodes);
		}
		gridObject.place(x, y - 1, actualNode);
		// Placing before removing means the old cell is cleared after the node is already in the
		// new one.
		gridObject.remove(x, y);

		if (movedNodes != null) {
			while (movedNodes.Count > 0) {
				actualStack.Push(movedNodes.Pop());
			}
		}
	}
}
