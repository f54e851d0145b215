using UnityEngine;

/// <summary>
/// Builds one flat surface (floor or roof) over the whole level.
/// </summary>
public interface IFloorFactory {
	/// <summary>
	/// Covers width by height from the level origin (0,0).
	/// </summary>
	GameObject createFloor (GameObject parent, float width, float height);
}
