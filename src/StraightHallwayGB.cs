using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A straight hallway of the grammar-based level from its start node to its end node. The layout
/// links it into both nodes' hallway slots, and GeometryGenerator sets its two end positions on the
/// rooms' sides (or on a cell border when it runs on through empty hallway cells).
/// </summary>
public class StraightHallwayGB : IhallwayGB {
	private IActivityVertex startNode;
	private IActivityVertex endNode;
	private Vector2 startPosition;
	private Vector2 endPosition;

	public StraightHallwayGB(IActivityVertex startNode, IActivityVertex endNode) {
		this.startNode = startNode;
		this.endNode = endNode;
	}

	public bool isDirectedOut(IActivityVertex fromVertex) {
		return fromVertex == startNode;
	}

	public IActivityVertex getStartNode() {
		return startNode;
	}

	public IActivityVertex getEndNode() {
		return endNode;
	}

	public void setStartPosition(Vector2 startPosition) {
		this.startPosition = startPosition;
	}

	public void setEndPosition(Vector2 endPosition) {
		this.endPosition = endPosition;
	}

	public Vector2 getStartPosition() {
		return startPosition;
	}

	public Vector2 getEndPosition() {
		return endPosition;
	}

	/// <summary>
	/// Two side walls along the hallway's centre line, hallwayWidth apart, from end to end. Both
	/// ends of a left-right hallway lie on the centre row of their cells, so equal y means the
	/// hallway runs along x. Each wall names the side that faces into the hallway.
	/// </summary>
	public List<IWallDefinition> getWalls() {
		float wallWidth = GrammarBasedAlg.getWallWidth();
		float hallwayWidth = GrammarBasedAlg.getHallwayWidth();
		List<IWallDefinition> walls = new List<IWallDefinition>();
		if (startPosition.y == endPosition.y) {
			float x = startPosition.x < endPosition.x ? startPosition.x : endPosition.x;
			float length = Mathf.Abs(endPosition.x - startPosition.x);
			walls.Add(new WallDefiniton(new Vector2(x, startPosition.y + hallwayWidth / 2f), length, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Down }, this));
			walls.Add(new WallDefiniton(new Vector2(x, startPosition.y - (hallwayWidth / 2f + wallWidth)), length, wallWidth, new IWallDefinition.Side[] { IWallDefinition.Side.Up }, this));
		} else {
			float y = startPosition.y < endPosition.y ? startPosition.y : endPosition.y;
			float length = Mathf.Abs(endPosition.y - startPosition.y);
			walls.Add(new WallDefiniton(new Vector2(startPosition.x - (hallwayWidth / 2f + wallWidth), y), wallWidth, length, new IWallDefinition.Side[] { IWallDefinition.Side.Right }, this));
			walls.Add(new WallDefiniton(new Vector2(startPosition.x + hallwayWidth / 2f, y), wallWidth, length, new IWallDefinition.Side[] { IWallDefinition.Side.Left }, this));
		}
		return walls;
	}

	/// <summary>
	/// The locked doors belong to the 'l' rooms (ActivityVertex.getDoors), so the hallway has none.
	/// </summary>
	public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth) {
		return null;
	}

	public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth) {
		return null;
	}
}
