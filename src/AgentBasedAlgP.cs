/*
 * Builds a level from a caller-supplied generator and factories, running agents in turns from a
 * queue. The first agent starts, then each dequeued agent advances through next, given the
 * remaining spawn budget. Agents that next returns are queued and count against the budget, and an
 * agent that reports true is queued again. The loop therefore ends once every agent stops and no
 * new ones appear. The first agent's object map then feeds the given factories, followed by the
 * floor, roof and touch controls; design mode skips the roof and the controls.
 */
using System.Collections.Generic;
using UnityEngine;
public class AgentBasedAlgP : IPCGAlgorithm
{
    public AgentBasedAlgP()
    {	
    }

    /// <summary>
    /// Same three presets on smaller grids; any other difficulty builds nothing.
    /// </summary>
    public void generateLevel(ILevelPRNG rnd, int difficulty,bool isDesign, IRoomFactory rf, IHallwayFactory hf)
    {
        switch (difficulty)
        {
            case 0:
                generateLevel(rnd, 40,40,10, 0, 0.2f,0.0f,0.0f, 0.2f, 0.7f, 7, 1, 5,isDesign, rf, hf);
                break;
            case 1:
                generateLevel(rnd, 55, 55, 15, 2, 0.2f, 0.15f, 0.15f, 0.15f, 0.5f, 12, 1, 8, isDesign, rf, hf);
                break;
            case 2:
                generateLevel(rnd, 80, 80, 20, 2, 0.2f, 0.2f, 0.2f, 0.2f, 0.3f, 18, 1, 10,isDesign, rf, hf);
                break;
        }
    }

    public void generateLevel(ILevelPRNG rnd, int width, int height, int numberOfAgents,
    int maxLocksToConnect, float chancePlaceGold, float chancePlaceDoor,
     float chancePlaceKey, float chanceConnectToOtherRoom, float chanceMoveExistingRoom, 
     int mainRoomLength, int minRoomLength, int maxRoomLength, bool isDesign , IRoomFactory rf, IHallwayFactory hf)
    {
        DebugInfo.normal("numberOfAgents: "+numberOfAgents);
        IIntelligence ii = new BasicInteligence(2, 2, maxLocksToConnect, rnd, chancePlaceKey, chancePlaceGold, chancePlaceDoor, chanceConnectToOtherRoom, chanceMoveExistingRoom);
        AgentP firstAgent = new AgentP(rnd, width, height, ii, mainRoomLength, minRoomLength, maxRoomLength,isDesign);
        firstAgent.start();
        Queue<AgentP> queAgents  = new Queue<AgentP>();
        queAgents.Enqueue(firstAgent);
        AgentP actualAgent;
        List<AgentP> newAgents;
        // The first agent counts against numberOfAgents, so the spawn budget starts one lower.
        int numberOfAgentsToBeCreated = numberOfAgents-1;
        while(queAgents.Count>0){
            actualAgent = queAgents.Dequeue();
            if(actualAgent.next(out newAgents,numberOfAgentsToBeCreated)){
                queAgents.Enqueue(actualAgent);
            }
            // newAgents may come back null when no agents were made.
            if(newAgents!=null){
                for(int i=0; i<newAgents.Count; i++){
                    queAgents.Enqueue(newAgents[i]);
                    numberOfAgentsToBeCreated--;
                }
            }
        }
        
        firstAgent.setStartAgentID();
        firstAgent.clear();
        IObjectMap om = firstAgent.getObjectMap();
        var hallways = om.getHallways();
        var rooms = om.getRooms();
        
        // The floor and roof go under an existing scene object named level.
        GameObject parent = GameObject.Find("level");
        
        IWallMeshFactory wallMeshFactory = new WallMeshFactory(3f);
        IWallFactory wallFactory = new WallFactory("wall", wallMeshFactory);
        
        for (int i = 0; i < rooms.Count; i++)
        {
            rf.createRoom(rooms[i]);
        }
        for (int i = 0; i < hallways.Count; i++)
        {
            hf.createHallway(hallways[i]);
        }
        
        wallMeshFactory = new WallMeshFactory(1f, -1f);
        wallMeshFactory.setMaterialPath("Materials/Floor");
        wallFactory = new WallFactory("FloorWall", wallMeshFactory);
        IFloorFactory fF = new FloorFactory(wallFactory, "Floor");
        fF.createFloor(parent, width, height);
        // Design mode leaves the roof off.
        if(!(isDesign)){
            wallMeshFactory = new WallMeshFactory(1f, 3f);
            wallMeshFactory.setMaterialPath("Materials/RoofingInside0011_5_S");
            wallFactory = new WallFactory("RoofWall", wallMeshFactory);
            fF = new FloorFactory(wallFactory, "Roof");
            fF.createFloor(parent, width, height);
        }
        
        wallMeshFactory.setMaterialPath("Materials/MarbleTiles0152_1_S");
        firstAgent.clear();
        if(!(isDesign)){
            setTouchDetection();
        }
    }


    /// <summary>
    /// Needs joyMove, joyRotate and Player in the scene. The first TouchDetection on joyRotate
    /// turns the player, and the second turns the main camera.
    /// </summary>
    public void setTouchDetection()
    {
        TouchDetection movementTouchDetection = GameObject.Find("joyMove").GetComponent<TouchDetection>();
        TouchDetection[] rotationTouchDetection = GameObject.Find("joyRotate").GetComponents<TouchDetection>();
        GameObject player = GameObject.Find("Player");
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
