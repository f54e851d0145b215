using UnityEngine;

/// <summary>
/// Axis-aligned wall rectangle in the floor plane; position is its corner, width runs along x and
/// height along the plane's second axis.
/// </summary>
public class WallDefiniton : IWallDefinition {
	private Vector2 position;
	private float height;
	private float width;
	private Side[] innerWalls;
	private IHallwayDefinition parent;

	public WallDefiniton(Vector2 position, float width, float height, Side[] innerWalls = null, IHallwayDefinition parent = null) {
		this.position = position;
		this.height = height;
		this.width = width;
		this.innerWalls = innerWalls;
		this.parent = parent;
	}

	/// <summary>
	/// Gets the start position of the parent hallway
	/// </summary>
	public Vector2 getDefaultPosition() {
		// Same value as getDefaultStartPosition; both read the parent hallway.
		return parent.getStartPosition();
	}
	
	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>The vector2 position.</returns>
	public override Vector2 getPosition() {
		return position;
	}

	/// <summary>
	/// Gets the height of the wall.
	/// </summary>
	public override float getHeight() {
		return height;
	}

	/// <summary>
	/// Gets the width of the wall.
	/// </summary>
	public override float getWidth() {
		return width;
	}

	/// <summary>
	/// Print info
	/// </summary>
	/// <returns>The info.</returns>
	public override string printInfo() {
		if(!DebugInfo.isDebug()) {
			return string.Empty;
		}
		// The separator is a literal "/n" and not a newline escape, and the text is only built
		// when debugging is on.
		return "/n WallDefiniton: ["+position.x+","+position.y+"], width: "+width+" , height: "+height;
	}

	/// <summary>
	/// Sets the position.
	/// </summary>
	/// <param name="position">Position.</param>
	public override void setPosition (Vector2 position) {
		this.position = position;
	}

	/// <summary>
	/// Sets the height.
	/// </summary>
	/// <param name="height">Height.</param>
	public override void setHeight (float height) {
		this.height = height;
	}

	/// <summary>
	/// Sets the width.
	/// </summary>
	/// <param name="width">Width.</param>
	public override void setWidth (float width) {
		this.width = width;
	}

	/// <summary>
	/// Gets the inner wall sides.
	/// </summary>
	/// <returns>The inner wall sides.</returns>
	public override Side[] isInnerWalls() {
		return innerWalls;
	}

	/// <summary>
	/// Gets the default start position.
	/// </summary>
	/// <returns>The default start position.</returns>
	public override Vector2 getDefaultStartPosition () {
		return parent.getStartPosition ();
	}

	/// <summary>
	/// Gets the default end position.
	/// </summary>
	/// <returns>The default end position.</returns>
	public override Vector2 getDefaultEndPosition () {
		return parent.getEndPosition ();
	}
}
