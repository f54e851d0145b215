/*
 * Builds a whole level scene from a seed. Difficulty 0, 1 or 2 picks the grid size, pass count and
 * chances, and one Agent lays out rooms and hallways over several passes. Factories then turn the
 * object map into room, hallway and floor GameObjects under a new object named level. Finally the
 * touch controls are wired to the player.
 */
using UnityEngine;

public class AgentBasedAlg
{
    public AgentBasedAlg()
    {

    }
    /// <summary>
    /// Any other difficulty value falls through the switch and generates nothing.
    /// </summary>
    public void generateLevel(int seed, int difficulty)
    {
        switch (difficulty)
        {
            case 0:
                // Easy preset: a 50 by 50 grid and 10 extra passes. Door and key chances are 0, so
                // no locks appear. The first pass builds 7 rooms, and later passes build 1 to 5.
                generateLevel(seed, 50,50,10, 0, 0.2f,0.0f,0.0f, 0.2f, 0.7f, 7, 1, 5);
                break;
            case 1:
                generateLevel(seed, 80, 80, 15, 2, 0.2f, 0.15f, 0.15f, 0.15f, 0.5f, 12, 1, 8);
                break;
            case 2:
                generateLevel(seed, 120, 120, 20, 2, 0.2f, 0.2f, 0.2f, 0.3f, 0.3f, 18, 1, 12);
                break;
        }
    }

    private void generateLevel(int seed, int width, int height, int numberOfAgents,
    int maxLocksToConnect, float chancePlaceGold, float chancePlaceDoor, float chancePlaceKey, float chanceConnectToOtherRoom, float chanceMoveExistingRoom, int mainRoomLength, int minRoomLength, int maxRoomLength)
    {
        // One generator drives both the layout and the room decoration.
        ILevelPRNG rnd = new LevelPRNG(seed);
        DebugInfo.normal("seed: "+seed);
        DebugInfo.normal("numberOfAgents: "+numberOfAgents);
        IIntelligence ii = new BasicInteligence(2, 2, maxLocksToConnect, rnd, chancePlaceKey, chancePlaceGold, chancePlaceDoor, chanceConnectToOtherRoom, chanceMoveExistingRoom);
        Agent agent = new Agent(rnd, width, height, ii, mainRoomLength, minRoomLength, maxRoomLength);
        // The first pass is the main one when numbering was reset; numberOfAgents more passes
        // follow, each after returnOnStart.
        agent.start();
        agent.returnOnStart();
        for (int i = 0; i < numberOfAgents; i++)
        {

            agent.start();
            agent.returnOnStart();
        }
        // clear runs after all passes, so unused keys leave their rooms before the rooms are
        // built.
        agent.clear();
        IObjectMap om = agent.getObjectMap();
        var hallways = om.getHallways();
        var rooms = om.getRooms();
        GameObject parent = new GameObject();
        parent.name = "level";

        parent.transform.position = Vector3.zero;
        IWallMeshFactory wallMeshFactory = new WallMeshFactory(3f);
        IWallFactory wallFactory = new WallFactory("wall", wallMeshFactory);
        IRoomFactory roomFactory = new RoomFactory(wallFactory, "room", parent,1f,1f,rnd);
        IHallwayFactory hallwayFactory = new HallwayFactory(wallFactory,"hallway", "hallways", parent, 1f, 1f);
        // Rooms are built through a decorator that wraps roomFactory.
        IRoomFactory roomObjectDecoratorFactory = new RoomObjectDecoratorFactory(roomFactory, 0f,rnd, 1f);

        for (int i = 0; i < rooms.Count; i++)
        {
            roomObjectDecoratorFactory.createRoom(rooms[i]);
        }
        for (int i = 0; i < hallways.Count; i++)
        {
            hallwayFactory.createHallway(hallways[i]);
        }
        wallMeshFactory = new WallMeshFactory(1f, -1f);
        wallMeshFactory.setMaterialPath("Materials/Floor");
        wallFactory = new WallFactory("FloorWall", wallMeshFactory);
        IFloorFactory fF = new FloorFactory(wallFactory, "Floor");
        fF.createFloor(parent, width, height);
        wallMeshFactory.setMaterialPath("Materials/MarbleTiles0152_1_S");
        // Resets numbering, so the first agent of the next call is the main one again.
        agent.setStartAgentID();

        setTouchDetection();
    }


    /// <summary>
    /// Finds the joystick and player objects by name. joyRotate must carry at least two
    /// TouchDetection components: the first turns the player and the second turns the main camera.
    /// </summary>
    public void setTouchDetection()
    {
        TouchDetection movementTouchDetection = GameObject.Find("joyMove").GetComponent<TouchDetection>();
        TouchDetection[] rotationTouchDetection = GameObject.Find("joyRotate").GetComponents<TouchDetection>();
        var player = GameObject.Find("Player");
        movementTouchDetection.characterController = player.GetComponent<CharacterController>();
        movementTouchDetection.player = player.GetComponent<Transform>();

        foreach (TouchDetection t in rotationTouchDetection)
        {
            t.characterController = player.GetComponent<CharacterController>();
        }
        rotationTouchDetection[0].player = player.transform;
        rotationTouchDetection[1].player = Camera.main.transform;
    }
}
