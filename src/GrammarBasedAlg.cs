using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Grammar based algorithm is main algorithm that connects all things together.
/// <para>There is 3 main steps :</para>
/// <para>-- Generate graph by grammars and graph generator (produce tree like structure to represent level).</para>
/// <para>-- Create room geometry - make vertices to grid and create geometry from it.</para>
/// <para>-- Create 3D representation (rooms and hallways) and update the UI.</para>
/// </summary>
public class GrammarBasedAlg : IPCGAlgorithm {
	public GrammarBasedAlg() {
	}

	private static float wallWidth = 1f;
	private static float hallwayWidth = 1f;

	/// <summary>
	/// 2 steps :
	/// <para>--- generate graph from grammar</para>
	/// <para>--- for all graph in grid2D, check if there exists isEmptyHallway, if not -> call factory to gameObject and add to enviroment</para>
	/// <para>--- repeat for wall</para>
	/// </summary>
	public void generateLevel(ILevelPRNG rnd, int difficulty, bool isDesign, IRoomFactory rf, IHallwayFactory hf) {
		// The difficulty value indexes every table below and must be 0, 1 or 2.
		string[] files = {"easygrammar", "mediumgrammar", "hardgrammar"};
		int[] minNodes = {15, 25, 40};
		int[] maxNodes = {20, 30, 45};
		int[] startRandRange = {1000, 3000, 5000};
		int[] endRandRange = {2000, 5000, 7000};
		//eg. easy File used
		IGrammar grammarLoader = new Grammar();
		grammarLoader.loadGrammar(files[difficulty]);
		//First create pickUnterminal strategy
		IPickUnterminalStrategy pickUnterStrategy = new PickUnterminalStrategy(rnd);
		//create transformation settings
		int from = rnd.getRandomInt(startRandRange[difficulty], endRandRange[difficulty]);
		int to = rnd.getRandomInt(minNodes[difficulty], maxNodes[difficulty]);
		ITransformationSettings settings = new TransformationSettings(from, to);
		//Second create transformation transformer
		IActivityTransformStrategy transformator = new ActivityTransformStrategy(rnd, grammarLoader);
		//Create activity graph generator basing on strategies
		IActivityGraphGenerator graphGenerator = new ActivityGraphGenerator(pickUnterStrategy, transformator, settings);
		//Create starting activity
		IActivityVertex startActivity = new ActivityVertex('S', true, 1, 0);
		//generates graph
		IGraph graph = graphGenerator.generateGraph(startActivity);

		//create algorithm OrthLayout
		IOrthLayoutAlg alg = new OrthLayoutAlg();
		IActivityVertex[][] grid2D = alg.transformToGrid(ref graph, rnd, 150);
		//create all hallways
		List<IhallwayGB> hallways = new List<IhallwayGB>();
		//set room size parameters
		GeometryGenerator geoGen = new GeometryGenerator(8, 8, 4, 4, 7, 7, rnd, wallWidth, hallwayWidth);
		geoGen.constructRoomGeometry(ref grid2D, ref hallways);

		//get the Level object that will be the parent object
		GameObject levelParentObject = GameObject.Find("level");	
		//create wall object factory and create wall factory itself basing on these factories
		
		IWallMeshFactory wallPrefabFactory = new WallMeshFactory(3f);
		IWallFactory wallFactory = new WallFactory("wall", wallPrefabFactory);

		for (int i = 0; i < hallways.Count; i++) {
			hf.createHallway(hallways[i]);
		}
		//create all rooms
		for (int i = 0; i < grid2D.Length; i++) {
			for (int j = 0; j < grid2D[i].Length; j++) {
				if (grid2D[i][j] != null && !grid2D[i][j].isEmptyHallway()) {
					rf.createRoom(grid2D[i][j]);
				}
			}
		}

		//create Floor
		wallPrefabFactory = new WallMeshFactory(1f, -1f);
		wallPrefabFactory.setMaterialPath("Materials/Floor");
		wallFactory = new WallFactory("FloorWall", wallPrefabFactory);
		IFloorFactory floorFactory = new FloorFactory(wallFactory, "Floor");
		// The floor covers the whole grid, whose cells GeometryGenerator makes 8 by 8, which assumes
		// the grid has at least one column.
		floorFactory.createFloor(levelParentObject, grid2D[0].Length*8, grid2D.Length*8);
		//create Roof
		if (!isDesign) {
			wallPrefabFactory = new WallMeshFactory(1, 3);
			wallPrefabFactory.setMaterialPath("Materials/RoofingInside0011_5_S");
			wallFactory = new WallFactory("RoofWall", wallPrefabFactory);
			floorFactory = new FloorFactory(wallFactory, "Roof");
			floorFactory.createFloor(levelParentObject, grid2D[0].Length*8, grid2D.Length*8);
		}

		// This changes the material on the last factory created, which is the roof factory or, in
		// design mode, the floor factory, after its surface has been made.
		wallPrefabFactory.setMaterialPath("Materials/MarbleTiles0152_1_S");

		setTouchDetection();
	}

	public static float getWallWidth() {
		return wallWidth;
	}

	public static float getHallwayWidth() {
		return hallwayWidth;
	}

	/// <summary>
	/// Sets the touch detection - some used materials.
	/// </summary>
	public void setTouchDetection() {
		//sets TouchDetection to joyMove 
		TouchDetection td = GameObject.Find("joyMove").GetComponent<TouchDetection>();
		//sets TouchDetection to joyRotate 
		TouchDetection[] tds = GameObject.Find("joyRotate").GetComponents<TouchDetection>();

		GameObject player = GameObject.Find("Player");// Player is parent of others
		td.characterController = player.GetComponent<CharacterController>();
		td.player = player.GetComponent<Transform>();

		foreach (TouchDetection x in tds) {
			x.characterController = player.GetComponent<CharacterController>();
		}
		// The first TouchDetection component on joyRotate turns the player and the second turns
		// the main camera, so that object needs at least two components, in this order.
		tds[0].player = player.transform;
		tds[1].player = Camera.main.transform;
	}
}
