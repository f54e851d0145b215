/*
 * Builds a complete level. A rectangle is split into a tree of cells, each leaf cell is shrunk to
 * a room, and the rooms are joined by hallways. Gold, the player and the portal are then placed,
 * and the supplied factories create the room and hallway objects before the floor and roof are
 * added. The difficulty overload only picks size and connection parameters and forwards them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpacePartitioningAlg : IPCGAlgorithm {

	public SpacePartitioningAlg() {
	}

	public void generateLevel(ILevelPRNG rnd, float width, float height, int maxNumberOfConnections, float lockChance, float percentageOfGold, float chanceNextConnection, bool isDesign,
		IRoomFactory rf, IHallwayFactory hf) {
		ISpacePartitioningNode rootNode = new SpacePartitioningNode(new Vector2(0f, 0f), width, height);

		IDividePatitioningStrategy partitioningStrategy = new DividePartitioningStrategy(10, 10);
		ISpacePartitioningTree tree = partitioningStrategy.divideNode(rootNode, rnd);



		GameObject levelObject = GameObject.Find("level");

		IWallMeshFactory mf = new WallMeshFactory(3.0f);
		IWallFactory wf = new WallFactory("wall", mf);





		// This list holds the same node objects that createRooms resizes next, so later steps see
		// room bounds rather than cell bounds.
		List<ISpacePartitioningNode> leaves = tree.getLeaves();

		tree.createRooms(rnd, 1f, 1f);

		IConnectionSettings connectionSettings = new ConnectionSettings(1, maxNumberOfConnections, rnd, chanceNextConnection, lockChance);

		IConnectRoomsStrategy connectRoomsStrategy = new ConnectRoomStrategy(1f, 1f, connectionSettings, rnd);
		List<IHallwayContainerSP> hallwayNodes = connectRoomsStrategy.connectRooms(tree.getLayers());
		int numberOfGold = 0;
		// Each leaf independently gets gold when the draw falls below percentageOfGold. The count
		// must be complete before placePlayer, which receives the total.
		for (int i = 0; i < leaves.Count; i++) {
			if (percentageOfGold > rnd.getRandom(1.0f)) {
				leaves[i].addHeapOfGold();
				numberOfGold++;
			}
		}
		if (!isDesign) {
			placePlayer(rootNode, connectionSettings, numberOfGold);
		}
		// The portal goes to the extreme leaf opposite the player; if the root were a leaf, both
		// would share it.
		placePortal(rootNode, connectionSettings);

		for (int i = 0; i < leaves.Count; i++) {
			rf.createRoom(leaves[i]);

		}
		for (int i = 0; i < hallwayNodes.Count; i++) {
			hf.createHallway(hallwayNodes[i]);

		}
		if (!isDesign) {
			setTouchDetection();
		}
		mf = new WallMeshFactory(1f, -1f);
		mf.setMaterialPath("Materials/Floor");
		wf = new WallFactory("FloorWall", mf);
		IFloorFactory ff = new FloorFactory(wf, "Floor");
		ff.createFloor(levelObject, width, height);
		if (!isDesign) {
			mf = new WallMeshFactory(1f, 3f);
			mf.setMaterialPath("Materials/RoofingInside0011_5_S");
			wf = new WallFactory("RoofWall", mf);
			ff = new FloorFactory(wf, "Roof");
			ff.createFloor(levelObject, width, height);
		}
		mf.setMaterialPath("Materials/MarbleTiles0152_1_S");
	}

	public void generateLevel(ILevelPRNG rnd, int difficulty, bool isDesign, IRoomFactory rf, IHallwayFactory hf) {
		// Difficulties other than 0, 1 and 2 generate nothing.
		switch (difficulty) {
			case 0:
				generateLevel(rnd, 50.0f, 50.0f, 1, 0f, 0.20f, 0f, isDesign, rf, hf);
				break;
			case 1:
				generateLevel(rnd, 65.0f, 65.0f, 2, 0.15f, 0.20f, 0.15f, isDesign, rf, hf);
				break;
			case 2:
				generateLevel(rnd, 90.0f, 90.0f, 2, 0.20f, 0.20f, 0.20f, isDesign, rf, hf);
				break;
		}
	}

	/// <summary>
	/// Follows left children when the player side is left and right children otherwise, down to a
	/// leaf, so the player starts in the leftmost or rightmost leaf.
	/// </summary>
	private void placePlayer(ISpacePartitioningNode node, IConnectionSettings connectionSettings, int totalNumberOfGold) {
		if (connectionSettings.isPlayerLeftSide()) {
			if (node.getLeft() != null) {
				placePlayer(node.getLeft(), connectionSettings, totalNumberOfGold);
			}
			else {
				node.addPlayer(totalNumberOfGold);
			}
		}
		else {
			if (node.getRight() != null) {
				placePlayer(node.getRight(), connectionSettings, totalNumberOfGold);
			}
			else {
				node.addPlayer(totalNumberOfGold);
			}
		}
	}

	private void placePortal(ISpacePartitioningNode node, IConnectionSettings connectionSettings) {
		if (!connectionSettings.isPlayerLeftSide()) {
			if (node.getLeft() != null) {
				placePortal(node.getLeft(), connectionSettings);
			}
			else {
				node.addPortal();
			}
		}
		else {
			if (node.getRight() != null) {
				placePortal(node.getRight(), connectionSettings);
			}
			else {
				node.addPortal();
			}
		}
	}


	/// <summary>
	/// Wires the on-screen controls to the player object found by name. joyRotate must carry at
	/// least two TouchDetection components: the first turns the player and the second turns the
	/// main camera.
	/// </summary>
	public void setTouchDetection() {
		TouchDetection movementTouchDetection = GameObject.Find("joyMove").GetComponent<TouchDetection>();
		TouchDetection[] rotationTouchDetection = GameObject.Find("joyRotate").GetComponents<TouchDetection>();
		GameObject player = GameObject.Find("Player");
		movementTouchDetection.characterController = player.GetComponent<CharacterController>();
		movementTouchDetection.player = player.GetComponent<Transform>();
		foreach (TouchDetection touch in rotationTouchDetection) {
			touch.characterController = player.GetComponent<CharacterController>();
		}
		rotationTouchDetection[0].player = player.transform;
		rotationTouchDetection[1].player = Camera.main.transform;
	}
}
