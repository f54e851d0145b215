using UnityEngine;

/// <summary>
/// Free floor rectangle of a room, inside its walls; position is its corner, width runs along x
/// and height along the plane's second axis.
/// </summary>
public class EmptySpaceDefinition : IEmptySpaceDefinition {
	private Vector2 position;
	private float width;
	private float height;

	private EmptySpaceDefinition(Vector2 position, float width, float height) {
		this.position = position;
		this.width = width;
		this.height = height;
	}

	public static IEmptySpaceDefinition getInstance(Vector2 position, float width, float height) {
		return new EmptySpaceDefinition(position, width, height);
	}

	public Vector2 getPosition() {
		return position;
	}

	public float getWidth() {
		return width;
	}

	public float getHeight() {
		return height;
	}
}
