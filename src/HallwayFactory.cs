using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds each hallway as an object holding its walls and doors, all under one shared object
/// beneath the level parent.
/// </summary>
public class HallwayFactory : IHallwayFactory {
	private IWallFactory wallFactory;
	private string name;
	private string hallwaysName;
	private GameObject parent;
	private GameObject hallwaysObject;
	private float wallWidth;
	private float hallwayWidth;

	public HallwayFactory(IWallFactory wallFactory, string name, string hallwaysName, GameObject parent, float wallWidth, float hallwayWidth) {
		this.wallFactory = wallFactory;
		this.name = name;
		this.hallwaysName = hallwaysName;
		this.parent = parent;
		this.wallWidth = wallWidth;
		this.hallwayWidth = hallwayWidth;
	}

	public override GameObject createHallway (IHallwayDefinition hallway) {
		// The shared object is made with the first hallway, so a level without hallways has none.
		if (hallwaysObject == null) {
			hallwaysObject = new GameObject (hallwaysName);
			hallwaysObject.transform.parent = parent.transform;
		}
		GameObject hallwayObject = new GameObject (name);
		hallwayObject.transform.parent = hallwaysObject.transform;

		// Some definitions compute their walls only once, so the one list is both built and kept
		// for the decorators.
		List<IWallDefinition> walls = hallway.getWalls ();
		lastHallwayWalls = walls;
		for (int i = 0; i < walls.Count; i++) {
			wallFactory.createWall (walls[i], hallwayObject);
		}

		RoomFactory.createDoors (hallway.getDoors (wallWidth, hallwayWidth), hallwayObject);
		RoomFactory.createDoors (hallway.getUnlockDoors (wallWidth, hallwayWidth), hallwayObject);
		return hallwayObject;
	}
}
