using System.Collections.Generic;

/// <summary>
/// Singleton; gives the objects of a grammar room by its letter: 's' the player, 'p' the portal,
/// 'g' a heap of gold, 'k' the key with the room's digit. Other letters give an empty room.
/// </summary>
public class RoomObjectFactory {
	private static RoomObjectFactory instance;

	private RoomObjectFactory() {
	}

	public static RoomObjectFactory getInstance() {
		if (instance == null) {
			instance = new RoomObjectFactory();
		}
		return instance;
	}

	/// <summary>
	/// The letter is compared without case, since a vertex left unterminal when growth stops keeps
	/// its upper-case letter.
	/// </summary>
	public List<IRoomObject> getRoomObjectsByID(char ID, int digit) {
		List<IRoomObject> roomObjects = new List<IRoomObject>();
		switch (char.ToLower(ID)) {
			case 's':
				// The level's gold is not counted yet when the start room is built; PlayerObject only
				// keeps the number.
				roomObjects.Add(new PlayerObject(0));
				break;
			case 'p':
				roomObjects.Add(new PortalObject());
				break;
			case 'g':
				roomObjects.Add(new GoldObject());
				break;
			case 'k':
				roomObjects.Add(new KeyObject(digit));
				break;
		}
		return roomObjects;
	}
}
