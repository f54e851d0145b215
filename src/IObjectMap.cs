using System.Collections.Generic;

/// <summary>
/// The rooms and hallways an agent run has made, shared by the agents of one level.
/// </summary>
public interface IObjectMap
{
	void addHallway (IHallwayContainer hallway);

	void addRoom (IRoomContainer room);

	void destroy ();

	/// <summary>
	/// Null when no room has that ID.
	/// </summary>
	IRoomContainer findRoomByID (int roomID);

	List<IHallwayContainer> getHallways ();

	List<IRoomContainer> getRooms ();
}
