using System.Collections.Generic;

/// <summary>
/// A hallway as the agents grow it: one straight piece or a chain of them, from its left room at
/// the start point to its right room at the end point.
/// </summary>
public interface IHallwayContainer : IHallwayDefinition {
	IRoomContainer getLeftRoom();
	IRoomContainer getRightRoom();
	IRoomContainer getOppositeRoom(IRoomContainer actualRoom);
	void setLeftRoom(IRoomContainer leftRoom);
	void setRightRoom(IRoomContainer rightRoom);
	void destroy();
	IDirection getEndDirection();
	IDirection getStartDirection();
	Vector2Int getStartPoint();
	Vector2Int getEndPoint();
	List<StraightHallwayContainer> getStraightHallways();

	/// <summary>
	/// May return a new container instead of this one, so callers keep the result.
	/// </summary>
	IHallwayContainer connectHallway(IHallwayContainer hallwayToConnect);

	Vector2Int getDoorPosition(IRoomContainer room, int wallWidth);

	/// <summary>
	/// The neighbouring pieces' directions shape the corner walls.
	/// </summary>
	List<IWallDefinition> getWalls(IDirection lastDirection, IDirection nextDirection);

	bool isVerticalEnd();
	int getNumberOfDoors();
	void addNewDoor();
}
