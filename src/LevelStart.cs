using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play scene's start: applies the saved settings, clears the run's progress, stores a fresh
/// seed and generates the level by the chosen method and difficulty. It runs in Awake, so the
/// level and the radar's targets exist before any Start (Radar looks objects up by tag there).
/// </summary>
public class LevelStart : MonoBehaviour {

	private static float TORCH_HEIGHT = 2f;
	private static float TORCH_END_DISTANCE = 1f;
	private static float TORCH_DISTANCE = 5f;

	void Awake () {
		if (ActualGameInformation.PLAYER == null) {
			ActualGameInformation.PLAYER = new Player ();
		}
		Player player = ActualGameInformation.PLAYER;
		player.setPlayerData (new FileController ().loadPlayerSettings ());
		// GoldObject adds every heap it builds to the total, so the total starts from zero.
		player.clearGold ();
		player.clearTotalGold ();
		player.clearKeys ();
		int seed = new System.Random ().Next ();
		ActualGameInformation.setGameSeed (seed);
		ILevelPRNG rnd = new LevelPRNG (seed);

		buildLevel (rnd, getAlgorithm (ActualGameInformation.getMethod ()), ActualGameInformation.getDifficulty (), false);

		List<string> targets;
		Radar radar = GameObject.Find ("Player").GetComponent<Radar> ();
		radar.Show = player.getShow (out targets);
		// With the map off there are no targets; an empty list keeps the map button working.
		radar.setChoosedTags (targets ?? new List<string> ());
	}

	/// <summary>
	/// Builds the level under the scene's object "level" with the factories every method hands its
	/// rooms and hallways to; in design mode the method leaves out the roof and the player.
	/// </summary>
	public static void buildLevel (ILevelPRNG rnd, IPCGAlgorithm algorithm, int difficulty, bool isDesign) {
		GameObject level = GameObject.Find ("level");
		IWallFactory wallFactory = new WallFactory ("wall", new WallMeshFactory (3f));
		IRoomFactory roomFactory = new RoomFactory (wallFactory, "room", level, 1f, 1f, rnd);
		IRoomFactory roomObjectDecoratorFactory = new RoomObjectDecoratorFactory (roomFactory, 0f, rnd, 1f);
		IRoomFactory rf = new TorchDecorator (TORCH_HEIGHT, roomObjectDecoratorFactory, 1f, 1f, false, TORCH_END_DISTANCE, TORCH_DISTANCE);
		IHallwayFactory hallwayFactory = new HallwayFactory (wallFactory, "hallway", "hallways", level, 1f, 1f);
		IHallwayFactory hf = new TorchHallwayDecorator (TORCH_HEIGHT, hallwayFactory, 1f, 1f, false, TORCH_END_DISTANCE, TORCH_DISTANCE);
		algorithm.generateLevel (rnd, difficulty, isDesign, rf, hf);
	}

	/// <summary>
	/// Methods by the number the main menu draws: 0 grammar-based, 1 agent-based, 2 space
	/// partitioning.
	/// </summary>
	public static IPCGAlgorithm getAlgorithm (int method) {
		switch (method) {
		case 0:
			return new GrammarBasedAlg ();
		case 1:
			return new AgentBasedAlgP ();
		default:
			return new SpacePartitioningAlg ();
		}
	}
}
