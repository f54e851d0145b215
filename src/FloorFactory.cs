using UnityEngine;

/// <summary>
/// The surface is one wall of the level's size; the wall factory's mesh height and offset make it
/// a slab below (floor) or above (roof) the walls.
/// </summary>
public class FloorFactory : IFloorFactory {
	private IWallFactory wallFactory;
	private string name;

	public FloorFactory(IWallFactory wallFactory, string name) {
		this.wallFactory = wallFactory;
		this.name = name;
	}

	public GameObject createFloor (GameObject parent, float width, float height) {
		// Width runs along x and height along z, from the level origin.
		IWallDefinition surface = new WallDefiniton (new Vector2 (0f, 0f), width, height, null, null);
		GameObject surfaceObject = wallFactory.createWall (surface, parent);
		// The wall factory names its walls; the surface takes this factory's name instead.
		surfaceObject.name = name;
		return surfaceObject;
	}
}
