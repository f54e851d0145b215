/*
 * Holds the result of partitioning, made up of the root, a stack of node layers and the leaf list.
 * It turns each leaf into a room placed randomly inside its cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpacePartitioningTree : ISpacePartitioningTree {
	private ISpacePartitioningNode root;
	private Stack<List<ISpacePartitioningNode>> layers;
	private List<ISpacePartitioningNode> leaves;


	private float minWidth = 4f;
	private float minHeight = 4f;
	private float maxWidth = 7f;
	private float maxHeight = 7f;
	private float percentageOfRoomSize = 0.6f;

	public SpacePartitioningTree(ISpacePartitioningNode root, Stack<List<ISpacePartitioningNode>> layers, List<ISpacePartitioningNode> leaves) {
		this.root = root;
		this.layers = layers;
		this.leaves = leaves;

	}

	public void createRooms(ILevelPRNG rnd, float wallWidth, float hallwayWidth) {
		for (int i = 0; i < leaves.Count; i++) {
			createRoom(leaves[i], rnd, wallWidth, hallwayWidth);
		}
	}

	public List<ISpacePartitioningNode> getLeaves() {
		return leaves;
	}

	public Stack<List<ISpacePartitioningNode>> getLayers() {
		return layers;
	}

	/// <summary>
	/// Pops every layer to count it, so in debug mode the stack returned by getLayers is empty
	/// afterwards.
	/// </summary>
	public void printLayers() {
		if (DebugInfo.isDebug()) {
			string result = string.Empty;
			while (layers.Count > 0) {
				List<ISpacePartitioningNode> layer = layers.Pop();
				result += layer.Count + " \n";
			}
			DebugInfo.normal(result);
		}
	}

	/// <summary>
	/// Shrinks the leaf in place from cell to room. The margin is wallWidth + hallwayWidth/2, and
	/// the minimum size is the larger of the fixed minimum and 60% of the span inside the margins.
	/// The max clamp runs after the draw, so it overrides that minimum. Example: width 20, wall 1
	/// and hallway 1 give a margin of 1.5 and a minimum of max(4, 10.2) = 10.2. Then x1 falls in
	/// [1.5, 8.3] and the width is at least 10.2, clamped to 7.
	/// </summary>
	private void createRoom(ISpacePartitioningNode node, ILevelPRNG rnd, float wallWidth, float hallwayWidth) {
		float boundaryForHallwayWay = wallWidth + hallwayWidth / 2;

		float minWidth = (this.minWidth < (node.getWidth() - 2 * boundaryForHallwayWay) * percentageOfRoomSize) ? (node.getWidth() - 2 * boundaryForHallwayWay) * percentageOfRoomSize : this.minWidth;
		float minHeight = (this.minHeight < (node.getHeight() - 2 * boundaryForHallwayWay) * percentageOfRoomSize) ? (node.getHeight() - 2 * boundaryForHallwayWay) * percentageOfRoomSize : this.minHeight;


		float x1 = rnd.getRandom(boundaryForHallwayWay, node.getWidth() - minWidth - boundaryForHallwayWay);
		float y1 = rnd.getRandom(boundaryForHallwayWay, node.getHeight() - minHeight - boundaryForHallwayWay);

		float roomWidth = rnd.getRandom(minWidth, node.getWidth() - x1 - boundaryForHallwayWay);
		float roomHeight = rnd.getRandom(minHeight, node.getHeight() - y1 - boundaryForHallwayWay);


		if (this.maxWidth < roomWidth) {
			roomWidth = this.maxWidth;
		}
		if (this.maxHeight < roomHeight) {
			roomHeight = this.maxHeight;
		}



		// The random offsets are relative to the cell, so the cell position is added.
		node.setPosition(new Vector2(x1 + node.getPosition().x, y1 + node.getPosition().y));
		node.setWidth(roomWidth);
		node.setHeight(roomHeight);

	}

}
