using UnityEngine;

/// <summary>
/// Axis-aligned wall rectangle of a room or hallway, as the wall factories build it.
/// </summary>
public abstract class IWallDefinition {
	/// <summary>
	/// Side of the wall that faces into its hallway; torches are hung on that side.
	/// </summary>
	public enum Side {
		Left,
		Right,
		Up,
		Down
	}

	public abstract Vector2 getPosition();
	public abstract float getHeight();
	public abstract float getWidth();
	public abstract string printInfo();
	public abstract void setPosition(Vector2 position);
	public abstract void setHeight(float height);
	public abstract void setWidth(float width);
	public abstract Side[] isInnerWalls();

	/// <summary>
	/// Ends of the hallway the wall belongs to, so a wall reaching past them is known to have a
	/// door there.
	/// </summary>
	public abstract Vector2 getDefaultStartPosition();
	public abstract Vector2 getDefaultEndPosition();
}
