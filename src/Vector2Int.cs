using UnityEngine;

/// <summary>
/// Integer grid point of the level generators. A class, not a struct: null stands for "no point",
/// and moveDirection moves the caller's point in place through setX and setY.
/// </summary>
public class Vector2Int {
	private int x;
	private int y;

	public Vector2Int(int x, int y) {
		this.x = x;
		this.y = y;
	}

	public int getX() {
		return x;
	}

	public int getY() {
		return y;
	}

	public void setX(int x) {
		this.x = x;
	}

	public void setY(int y) {
		this.y = y;
	}

	public static implicit operator Vector2(Vector2Int point) {
		return new Vector2(point.x, point.y);
	}

	/// <summary>
	/// Drops the fraction; the callers only convert points that hold whole numbers.
	/// </summary>
	public static implicit operator Vector2Int(Vector2 point) {
		return new Vector2Int((int)point.x, (int)point.y);
	}
}
