/*
 * Holds every hallway and room of a generated level in two lists so they can be looked up and torn
 * down together; destroy handles hallways before rooms.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectMap : IObjectMap
{

	private List<IHallwayContainer> hallways;
	private List<IRoomContainer> rooms;

	public ObjectMap ()
	{
		hallways = new List<IHallwayContainer> ();
		rooms = new List<IRoomContainer> ();
	}

	public void addHallway (IHallwayContainer hallway)
	{
		hallways.Add (hallway);
	}

	public void addRoom (IRoomContainer room)
	{
		rooms.Add (room);
	}

	public void destroy ()
	{
		foreach (IHallwayContainer hallway in hallways) {
			hallway.destroy ();
		}
		foreach (IRoomContainer room in rooms) {
			room.destroy ();
		}
	}

	/// <summary>
	/// A linear scan returns the first room with a matching ID, or null.
	/// </summary>
	public IRoomContainer findRoomByID (int roomID)
	{
		for (int i = 0; i < rooms.Count; i++) {
			if (rooms [i].getRoomID () == roomID) {
				return rooms [i];
			}
		}
		return null;
	}


	/// <summary>
	/// Returns the stored list itself, so any change a caller makes also changes this map.
	/// </summary>
	public List<IHallwayContainer> getHallways ()
	{
		return hallways;
	}

	public List<IRoomContainer> getRooms ()
	{
		return rooms;
	}
		
}
