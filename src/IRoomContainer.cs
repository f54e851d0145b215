/// <summary>
/// A room as the agents grow it on the grid: its rectangle, the hallway and the optional lock on
/// each of its four sides, and what is placed inside.
/// </summary>
public interface IRoomContainer : IRoomDefinition {
	void addKey(IKeyContainer key);
	void removeKey(IKeyContainer keyID);
	int getHeight();
	int getWidth();
	Vector2Int getPosition();
	bool isHallwayByDirectionIn(IDirection direction);
	IHallwayContainer getLeftHallway();
	IHallwayContainer getRightHallway();
	IHallwayContainer getUpHallway();
	IHallwayContainer getDownHallway();
	void setLeftHallway(IHallwayContainer hallway);
	void setRightHallway(IHallwayContainer hallway);
	void setUpHallway(IHallwayContainer hallway);
	void setDownHallway(IHallwayContainer hallway);
	IKeyContainer getLeftKeyHallway();
	IKeyContainer getRightKeyHallway();
	IKeyContainer getUpKeyHallway();
	IKeyContainer getDownKeyHallway();
	void setLeftKeyHallway(IKeyContainer keyLeftHallway);
	void setRightKeyHallway(IKeyContainer keyRightHallway);
	void setUpKeyHallway(IKeyContainer keyUpHallway);
	void setDownKeyHallway(IKeyContainer keyDownHallway);
	int getAgentID();
	void destroy();
	Vector2Int getLeftBottomOut();
	int getRoomID();
	void print();
	void addHeapOfGold();
	void addPortal();
	void addPlayer(int totalNumberOfGold);
}
