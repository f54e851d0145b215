/// <summary>
/// Creates rooms with increasing IDs from a static counter that is raised before each use, so the
/// first ID is 2; clear restarts the count.
/// </summary>
public class RoomContainerFactory {
	private static int ROOM_ID = 1;

	public RoomContainerFactory() {
	}
	public static IRoomContainer createRoom(Vector2Int position, int width, int height, int agentID) {
		++ROOM_ID;
		return new RoomContainer (ROOM_ID, position, width, height, agentID);
	}
	public static void clear() {
		ROOM_ID = 1;
	}
}
