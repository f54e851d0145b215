using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a room object under the level parent holding the room's walls and doors.
/// </summary>
public class RoomFactory : IRoomFactory {
	private IWallFactory wallFactory;
	private string name;
	private GameObject parent;
	private float wallWidth;
	private float hallwayWidth;

	/// <summary>
	/// rnd is accepted for the factory set-up's signature; the room definition already fixes where
	/// walls and doors go, so nothing here is drawn at random.
	/// </summary>
	public RoomFactory(IWallFactory wallFactory, string name, GameObject parent, float wallWidth, float hallwayWidth, ILevelPRNG rnd) {
		this.wallFactory = wallFactory;
		this.name = name;
		this.parent = parent;
		this.wallWidth = wallWidth;
		this.hallwayWidth = hallwayWidth;
	}

	public override GameObject createRoom (IRoomDefinition room) {
		GameObject roomObject = new GameObject (name);
		roomObject.transform.parent = parent.transform;

		List<IWallDefinition> walls = room.getWalls (hallwayWidth, wallWidth);
		for (int i = 0; i < walls.Count; i++) {
			wallFactory.createWall (walls[i], roomObject);
		}

		// Locked doors first: they mark their hallways, so the plain doors skip those hallways.
		createDoors (room.getDoors (wallWidth, hallwayWidth), roomObject);
		createDoors (room.getUnlockDoors (wallWidth, hallwayWidth, false), roomObject);
		return roomObject;
	}

	/// <summary>
	/// Also builds the hallways' doors (HallwayFactory).
	/// </summary>
	public static void createDoors (List<IDoorDefinition> doors, GameObject roomObject) {
		// Definitions without doors of a kind answer null instead of an empty list.
		if (doors == null) {
			return;
		}
		for (int i = 0; i < doors.Count; i++) {
			doors[i].createDoor (roomObject);
		}
	}
}
