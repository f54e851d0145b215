using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Decorates the room built by the wrapped factory with its objects (keys, gold, portal, player),
/// each at a random spot of the room's free floor.
/// </summary>
public class RoomObjectDecoratorFactory : IRoomFactory {
	private IRoomFactory roomFactory;
	private float positionY;
	private ILevelPRNG rnd;
	private float wallWidth;

	/// <summary>
	/// positionY is the floor height the objects stand on; wallWidth is cut from the room's edges
	/// to get its free floor.
	/// </summary>
	public RoomObjectDecoratorFactory(IRoomFactory roomFactory, float positionY, ILevelPRNG rnd, float wallWidth) {
		this.roomFactory = roomFactory;
		this.positionY = positionY;
		this.rnd = rnd;
		this.wallWidth = wallWidth;
	}

	public override GameObject createRoom (IRoomDefinition room) {
		GameObject roomGO = roomFactory.createRoom (room);

		List<IRoomObject> roomObjects = room.getRoomObjects ();
		IEmptySpaceDefinition space = room.getEmptySpace (wallWidth);
		Vector3 size;
		float increasePositionY;
		for (int i = 0; i < roomObjects.Count; i++) {
			GameObject roomObject = roomObjects[i].createRoomObject (roomGO, out size, out increasePositionY);
			// The centre stays half the object's size from the free floor's edges, so the whole
			// object is inside; drawing from the level PRNG repeats the spot for a seed.
			float x = rnd.getRandom (space.getPosition ().x + size.x / 2, space.getPosition ().x + space.getWidth () - size.x / 2);
			float z = rnd.getRandom (space.getPosition ().y + size.z / 2, space.getPosition ().y + space.getHeight () - size.z / 2);
			roomObject.transform.position = new Vector3 (x, positionY + increasePositionY, z);
		}
		return roomGO;
	}
}
