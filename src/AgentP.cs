/*
 * Grows a level on a grid by walking an agent that lays rooms and hallways, recording occupied
 * cells in a collision net and placed objects in an object map. The public constructor builds a
 * main agent with its own grid, map and key pool at a random cell. start() places its first room,
 * and each next() call leaves the current room through shuffled exits, extending a hallway segment
 * by segment until a room fits. next() may hand back side agents that share the same grid, map and
 * key pool and continue from the room their parent just left; side agents may instead link to an
 * existing room after a breadth-first search counts the locks between. Keys go into a pool that
 * maps each key to the room holding it, later rooms may use one as a locked incoming door, and
 * only the agent with id 1 leaves portals where growth stops.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AgentP : IAgent {

    /// <summary>
    /// Builds a predicate matching an element equal to the given direction under ==; next() uses it
    /// with FindIndex to find the exit it just linked through, since that direction object came
    /// from the same list.
    /// </summary>
    private static Predicate<IDirection> ByReference(IDirection direction) {
        return delegate (IDirection dir){
            return (dir == direction);
        };
    }

    /// <summary>
    /// generuje unikátní id pro agenta
    /// </summary>
    private static int MAIN_AGENT_ID = 1;
    /// <summary>
    /// Next id to hand out. The public constructor resets it to 1, so a main agent always gets id 1
    /// (MAIN_AGENT_ID); each side agent and each returnOnStart call takes the following value and
    /// advances it.
    /// </summary>
    private static int AGENT_NUMBER = 1;

    /// <summary>
    /// šířka zdi
    /// </summary>
    public static int WALL_WIDTH = 1;

    /// <summary>
    /// šířka chodby
    /// </summary>
    public static int HALLWAY_WIDTH = 1;

    /// <summary>
    /// Stamped into every room this agent creates; createConnectionToExistingRoom compares it with
    /// the current room's stamped id to allow links only from the agent's own rooms.
    /// </summary>
    private int agentID;

    /// <summary>
    /// Cell where the next hallway segment or room search starts; the move helpers advance it by
    /// ref to the end of each new segment.
    /// </summary>
    private Vector2Int position;

    /// <summary>
    /// Hallway built since the last room: segments are joined onto it, and it is attached to both
    /// rooms once a room is created or a link made, then cleared.
    /// </summary>
    private IHallwayContainer actualHallway;

    /// <summary>
    /// Newest segment, held back from the collision net: it is written only when the following
    /// segment or the room at its end is placed, so searches starting at its end cell do not yet
    /// meet it.
    /// </summary>
    private IHallwayContainer lastHallway;

    /// <summary>
    /// Room to restart from: for the main agent the first room made in start(), for a side agent
    /// the room it branched from.
    /// </summary>
    private IRoomContainer startRoom;

    private IRoomContainer actualRoom;

    /// <summary>
    /// Room the agent came from; when it is not null, createRoomIfPossible links the finished
    /// hallway between it and the new room.
    /// </summary>
    private IRoomContainer lastRoom;

    /// <summary>
    /// budoucí klíče pro dveře
    /// </summary>
    private Dictionary<IKeyContainer, IRoomContainer> keyIDsForUse;

    /// <summary>
    /// Current heading; geometry queries and moves all go through it. It starts as NoDirection, and
    /// no lock is placed on a room created while it is NoDirection.
    /// </summary>
    private IDirection direction;

    /// <summary>
    /// generátor pro pravděpodobnost
    /// </summary>
    private ILevelPRNG rnd;

    /// <summary>
    /// místa jsou vyplněna unikátním čislem, které představuje buď místnost, uličku nebo volné místo
    /// </summary>
    private ICollisionNet collisionNet;

    /// <summary>
    /// kontejner pro místnosti a uličky
    /// </summary>
    private IObjectMap objectMap;

    /// <summary>
    /// Running sum of the gold counts drawn for each heap placed.
    /// </summary>
    private int totalNumberOfGold;

    /// <summary>
    /// délka řady místností
    /// </summary>
    private int roomLength;
    /// <summary>
    /// Range for drawing roomLength for side agents and after returnOnStart; the main agent's first
    /// budget comes from mainRoomLength.
    /// </summary>
    private int minRoomLength;
    private int maxRoomLength;

    /// <summary>
    /// aktuální délka místnosti
    /// </summary>
    private int actualRoomLength;

    /// <summary>
    /// továrna na klíče
    /// </summary>
    private AgentKeyFactory akf;

    /// <summary>
    /// chování agenta
    /// </summary>
    private IIntelligence agentsIntelligence;

    /// <summary>
    /// When true, the first room gets no player.
    /// </summary>
    private bool isDesign;

    public AgentP(ILevelPRNG rnd, int width, int height, IIntelligence agentsIntelligence, int mainRoomLength, int minRoomLength, int maxRoomLength, bool isDesign) {
        // The constructor resets the shared id counter so this agent becomes id 1, picks a random
        // starting cell inside width by height, and creates a fresh collision net, object map and
        // key pool; startRoom stays null until start() places the first room.
        position = new Vector2Int(rnd.getRandomInt(0, width - 1), rnd.getRandomInt(0, height - 1));
        direction = NoDirection.getInstance(rnd);
        this.rnd = rnd;

        AGENT_NUMBER = 1;

        agentID = AGENT_NUMBER;
        AGENT_NUMBER++;

        collisionNet = new CollisionNet(width, height);
        objectMap = new ObjectMap();
        keyIDsForUse = new Dictionary<IKeyContainer, IRoomContainer>();
        this.agentsIntelligence = agentsIntelligence;
        akf = AgentKeyFactory.getInstace();
        this.minRoomLength = minRoomLength;
        this.maxRoomLength = maxRoomLength;
        this.roomLength = mainRoomLength;
        this.isDesign = isDesign;
    }

    /// <summary>
    /// konstruktor pro vedlejší agenty
    /// </summary>
    private AgentP(ILevelPRNG rnd, IIntelligence agentsIntelligence, int roomLength,int minRoomLength, int maxRoomLength, Dictionary<IKeyContainer, IRoomContainer> keyIDsForUse, Vector2 position, IRoomContainer startRoom, ICollisionNet collisionNet, IObjectMap objectMap, IDirection direction, bool isDesign){
        // The grid, object map and key pool are the parent's own instances, so every agent writes
        // into one level and draws from one key pool; actualRoom stays null, so the first next()
        // continues from startRoom.
        this.position = position;
        this.startRoom = startRoom;
        this.rnd = rnd;

        // Takes the next free id, so rooms this agent builds carry a different stamp than the
        // parent's.
        agentID = AGENT_NUMBER;
        AGENT_NUMBER++;

        this.collisionNet = collisionNet;
        this.objectMap = objectMap;
        this.keyIDsForUse = keyIDsForUse;
        this.agentsIntelligence = agentsIntelligence;
        akf = AgentKeyFactory.getInstace();
        this.minRoomLength = minRoomLength;
        this.maxRoomLength = maxRoomLength;
        this.roomLength = roomLength;
        this.direction = direction;
        this.isDesign = isDesign;
    }

    public override IObjectMap getObjectMap() {
        return objectMap;
    }

    public override ICollisionNet getCollisionNet() {
        return collisionNet;
    }

    /// <summary>
    /// Restarts from the start room under a new id, the next one no agent has; rooms built earlier
    /// no longer match it in createConnectionToExistingRoom.
    /// </summary>
    public override void returnOnStart() {

        agentID = AGENT_NUMBER;
        AGENT_NUMBER++;

        position = startRoom.getLeftBottomOut();
        lastHallway = null;
        lastRoom = null;
        actualRoom = startRoom;
        direction = NoDirection.getInstance(rnd);
        // With the counter at 0, next() can again build up to roomLength rooms before it stops and
        // leaves a portal.
        actualRoomLength = 0;
        roomLength = rnd.getRandomInt(minRoomLength, maxRoomLength);
    }

    public override Vector2 getStartPosition() {
		// Always returns the zero vector, whatever the agent's state.
		return new Vector2();
    }

    public override void destroy() {

        // Drops the grid and map references, destroying the map and any current hallway, current
        // room and previous room this agent holds.
        collisionNet = null;
        objectMap.destroy();
        objectMap = null;
        position = null;
        if (actualHallway != null) {
            actualHallway.destroy();
        }
        actualHallway = null;
        if (actualRoom != null) {
            actualRoom.destroy();
        }
        actualRoom = null;
        if (lastRoom != null) {
            lastRoom.destroy();
        }
        lastRoom = null;
        keyIDsForUse = null;
    }

    public override void start() {
        
        collisionNet.print();
        DebugInfo.normal("-------------------------------------------");
        
        DebugInfo.error("(startRoom!=null): " + (startRoom != null));
        DebugInfo.error("(actualRoom!=null): " + (actualRoom != null));
        DebugInfo.error("(startRoom!=null): " + (startRoom != null));
        DebugInfo.error("(startRoom!=null): " + (startRoom != null));
        // Only a main agent reaches this branch, on its first call, since side agents receive
        // startRoom in their constructor. The room is searched from the random starting cell with
        // direction still NoDirection, so it gets no lock, and lastRoom becomes null, so no
        // hallway is linked to it.
        if (startRoom == null) {
            
            createRoomIfPossible();
            startRoom = actualRoom;
            if(!isDesign)
                startRoom.addPlayer(0);
        }
    }

    /// <summary>
    /// udělá postup - bud vytvoří nové místnosti nebo se propojí s existující místností
    /// </summary>
    public bool next(out List<AgentP> newAgents,int leftAgentForUse) {

        // Stays null unless a side agent is spawned in this call.
        newAgents = null;
        // A new side agent has no current room yet and continues from the room it branched from.
        if (actualRoom == null) {
            actualRoom = startRoom;
        }
        // The room being left; if a room is built below, createRoomIfPossible sets lastRoom to
        // this same room, and a spawned side agent starts from it.
        lastRoom = actualRoom;
        actualHallway = null;
        
        actualRoom.print();
        collisionNet.print();

        DebugInfo.normal("-------------------------------------------");

        //pokus se připojit k existující místnosti
        bool isConnected = false;

        List<IDirection> directions;
        List<int> lengthsRoomToHallway;
        List<Vector2Int> positions;
        List<int> endNumbers;
        //všechny možnosti z místnosti
        
        if (actualRoomLength < roomLength && direction.getPossibleDirectionsFromRoom(actualRoom, out directions, out lengthsRoomToHallway, out positions, collisionNet, out endNumbers, WALL_WIDTH, HALLWAY_WIDTH)) {
            
            // A successful link sets direction to the exit it used; that exit is then removed from
            // all four lists at the same index so the hallway loop cannot reuse it.
            if (createConnectionToExistingRoom(directions, lengthsRoomToHallway, positions, endNumbers)) {
                DebugInfo.warning("CREATE CONNECTION TO EXISTING ROOM TRUE!!!!");
                collisionNet.print();
                DebugInfo.normal("-------------------------------------------");
                isConnected = true;
                int index = directions.FindIndex(ByReference(direction));
                directions.RemoveAt(index);
                lengthsRoomToHallway.RemoveAt(index);
                positions.RemoveAt(index);
                endNumbers.RemoveAt(index);
            }
            collisionNet.print();

            //pokud je možnost vytvořit chodbu, vytvoří se chodby a poté se zkuší vytvořit místnosti
            List<int> indexes = getRandomIndexes(directions.Count);

            // At most this many exits are tried, capped at the number available.
            int count = agentsIntelligence.getNumberOfPossibleHallwaysFromHallway();
            if (directions.Count < count) {
                count = directions.Count;
            }

            bool isRoom = false;
            // Saved before the loop overwrites direction; a spawned side agent starts with this
            // heading.
            IDirection startRoomDirection = direction;
            for (int i = 0; i < count; i++) {

                int index = indexes[i];
                // Lays the first segment from the doorway, then alternates: try a room at the
                // hallway's end, otherwise add another segment and try again.
                createHallwayFromDoorways(positions[index], directions[index], lengthsRoomToHallway[index]);
                
                while (!(isRoom = createRoomIfPossible())) {

                    // When neither a room nor a further segment fits, the cells written for this
                    // hallway are cleared from the grid, the held-back segment is dropped, and the
                    // next exit is tried.
                    if (!createHallwayIfPossible()) {
                        DebugInfo.normal("!createHallwayIfPossible(): " + actualHallway.getStraightHallways().Count);
                        collisionNet.removeHallway(actualHallway, WALL_WIDTH, HALLWAY_WIDTH);
                        lastHallway = null;
                        break;
                    }
                    DebugInfo.normal("CREATE ROOM IF POSSIBLE IF NOT CREATE HALLWAY!!!!");
                    collisionNet.print();
                    DebugInfo.normal("-------------------------------------------");
                }
                // The first exit that ends in a room finishes the loop, so each call adds at most
                // one room here. If side-agent slots remain, a draw below 0.5 spawns one that
                // shares this agent's grid, map and key pool but has its own room budget.
                if (isRoom) {

                    actualRoomLength++;
                    if (leftAgentForUse > 0 && rnd.getRandom(1) < 0.5f) {
                        if (newAgents == null) {
                            newAgents = new List<AgentP>();
                        }
                        newAgents.Add(new AgentP(rnd, agentsIntelligence, rnd.getRandomInt(minRoomLength, maxRoomLength), minRoomLength, maxRoomLength, keyIDsForUse, position, lastRoom, collisionNet, objectMap, startRoomDirection, isDesign));
                        leftAgentForUse--;
                    }
                    break;
                }
                // This exit failed; the next one starts a new hallway.
                actualHallway = null;
            }
            // Returns false when every tried exit failed, and also after a successful link even if
            // a room was built too; either way the agent with id 1 leaves a portal in its current
            // room.
            if (!isRoom || isConnected) {

                if (agentID == MAIN_AGENT_ID) {
                    actualRoom.addPortal();
                }
                return false;
            }
        } else {
            // The room budget is used up or the room has no exit, so growth ends here.
            DebugInfo.normal("FAILED TO FIND WAY FROM ROOM");
            collisionNet.removeHallway(actualHallway, WALL_WIDTH, HALLWAY_WIDTH);
            if (agentID == MAIN_AGENT_ID) {
                actualRoom.addPortal();
            }
            return false;
        }

        // True means a new room was built and this agent can be stepped again.
        return true;
    }


    private double getRatioOfWWandHW() {
        return (double)WALL_WIDTH / (double)HALLWAY_WIDTH;
    }

    /// <summary>
    /// Jumps to a random neighbouring room while one exists and either chance allows or no exit is
    /// left; jumpsLeft caps it at about 40 jumps so it cannot spin forever.
    /// </summary>
    private void moveExistingRoom() {
        if (actualRoom == null) {
            return;
        }

        List<IRoomContainer> existingRooms;
        List<IDirection> newDirections;
        int jumpsLeft = 40;

        List<IDirection> directions;
        List<int> lengthsRoomToHallway;
        List<Vector2Int> positions;
        List<int> endNumbers;

        DebugInfo.normal("(agentsIntelligence.canMoveExistingRoom()) && direction.findExistingRooms :" + direction.getTypeInfo() );

        // The chance call runs first, so exits are computed only when the chance roll fails, and
        // the loop then jumps only if the current room has no exit.
        while (direction.findExistingRooms(actualRoom, out existingRooms, out newDirections) && (agentsIntelligence.canMoveExistingRoom() || !direction.getPossibleDirectionsFromRoom(actualRoom, out directions, out lengthsRoomToHallway, out positions, collisionNet, out endNumbers, WALL_WIDTH, HALLWAY_WIDTH))) {
            if (jumpsLeft < 0) {
                break;
            }
            jumpsLeft--;
            // The same random index picks the neighbouring room and, from newDirections, the
            // heading that leads to it.
            int index = rnd.getRandomInt(existingRooms.Count - 1);
            actualRoom = existingRooms[index];
            DebugInfo.normal("index: " + index);
            DebugInfo.normal("existingRooms.Count: " + existingRooms.Count);
            direction = newDirections[index];
            lastRoom = actualRoom;
        }
    }

    /// <summary>
    /// vybere podle parametrů nejvhodnější pozici a velikost místnosti sousedící s mistností agenta, která už existuje
    /// </summary>
    /// <param name="directions">směry, kterými jídou agentovi</param>
    /// <param name="lengthsRoomHallway">délky chodby mezi místnostmi</param>
    /// <param name="positions">výchozí pozice</param>
    /// <param name="endNumbers">sousední místnosti nebo chodby</param>
    private bool createConnectionToExistingRoom(List<IDirection> directions, List<int> lengthsRoomHallway, List<Vector2Int> positions, List<int> endNumbers) {

        // Only side agents link rooms, and only from a room whose stamped id equals this agent's
        // current id.
        if (agentID != MAIN_AGENT_ID && agentID == actualRoom.getAgentID()) {

            // Candidates are exits whose hallway would end inside a room.
            List<int> indexes = getPossibleHalwayToRoomCollision(endNumbers);
            
            if (indexes.Count > 0) {

                if (agentsIntelligence.canConnectToOtherRoom()) {
                    DebugInfo.warning("endRoomHallwayIndexes.Count: " + indexes.Count);
                    // Candidates are tried in list order and the first that passes every test is
                    // linked; if none does, false is returned and nothing is changed.
                    for (int i = 0; i < indexes.Count; i++) {

                        int index = indexes[i];
                        IDirection randomDirection = directions[index];

						Vector2Int randomPosition = positions[index];

						int randomLength = lengthsRoomHallway[index];
                        // The cell this exit's hallway of that length would reach; its grid value
                        // is the id of the room there, used to find the room object.
                        Vector2Int collisionDetectionPoint = randomDirection.getCollisionPoint(randomPosition, randomLength);
						
                        int roomID = collisionNet.getRoomIDByCollisionPoint(collisionDetectionPoint.getX(), collisionDetectionPoint.getY());

                        IRoomContainer randomRoom = objectMap.findRoomByID(roomID);

                        // Skipped if the target room already has a hallway coming in from this
                        // direction.
                        if (!randomRoom.isHallwayByDirectionIn(randomDirection)) {

                            int numberOfLocks;
                            int firstKey;
                            // Counts the locks on the room path from the target back to the
                            // current room, and the first key found on it.
                            isItPossibleToConnectToOtherRoom(actualRoom, randomRoom, out numberOfLocks, out firstKey);

                            // Paths with too many locks are rejected, e.g. with a maximum of 2 a
                            // path of 3 locks fails and the next candidate is tried.
                            if (agentsIntelligence.testConnectToOtherRoom(numberOfLocks)){
                                connectToOtherRoom(randomDirection, randomPosition, randomLength, randomRoom, firstKey);
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// projede koncové body a ty které leží na již existující chodbě nebo místnosti se použijí
    /// </summary>
    private List<int> getPossibleHalwayToRoomCollision(List<int> endNumbers)
    {
        // Collects the indexes of end values that are room ids, e.g. when only the second and
        // fourth ends lie in rooms the result is [1, 3]; they line up with the other exit lists.
        List<int> returnValue = new List<int>();
        int endRoomHallwayIndex = 0;
        foreach (int end in endNumbers)
        {
            if (collisionNet.isRoom(end))
            {
                DebugInfo.error("collisionNet.isRoom(n) ");
                returnValue.Add(endRoomHallwayIndex);
            }
            endRoomHallwayIndex++;
        }
        return returnValue;
    }

    /// <summary>
    /// propojí aktuální místnost s již existující místností
    /// </summary>
    private void connectToOtherRoom(IDirection randomDirection, Vector2Int randomPosition, int randomLength, IRoomContainer randomRoom, int firstKey) {

        // Moves from the doorway a length one more than the exit's reported length; the new
        // segment becomes or extends actualHallway.
        direction = randomDirection;
        position = randomPosition;
        IHallwayContainer newActualHallway = moveSpecificLength(randomLength + 1);
        if (actualHallway == null) {
            actualHallway = newActualHallway;
        } else {
            actualHallway.connectHallway(newActualHallway);
        }

        // The hallway is registered as incoming on the target room, with a locked door using a key
        // made from firstKey when it is positive, and as outgoing on the current room.
        direction.setHallwayByDirectionInComing(randomRoom, actualHallway);
        if (firstKey > 0) {
            direction.setKeyDoorByDirectionInComing(randomRoom,akf.createKey(firstKey));
        }
        actualHallway.getStartDirection().setHallwayByDirectionOutComing(actualRoom, actualHallway);
        actualHallway.setLeftRoom(actualRoom);
        actualHallway.setRightRoom(randomRoom);
        objectMap.addHallway(actualHallway);
        // Unlike the other paths, the new segment is written to the grid at once, and both hallway
        // fields are cleared.
        collisionNet.addHallway(newActualHallway, WALL_WIDTH, HALLWAY_WIDTH);
        lastHallway = null;
        actualHallway = null;
    }

    private IHallwayContainer move(int length) {
        // Picks a random length between MIN_SHIFT_LENGTH and the allowed maximum; moveDirection
        // advances position by ref and returns the new segment.
        int l = rnd.getRandomInt(IDirection.MIN_SHIFT_LENGTH, length);
        DebugInfo.normal( "moveDirection: " + direction.getTypeInfo() + ",length: " + l + ",max length: " + length);
        return direction.moveDirection(ref position, l, WALL_WIDTH, HALLWAY_WIDTH);
    }

    private IHallwayContainer moveFromRoom(int length) {
        // Same as move, but the lower bound is MIN_SHIFT_LENGTH_FROM_ROOM; used for the first
        // segment out of a doorway.
        int l = rnd.getRandomInt(IDirection.MIN_SHIFT_LENGTH_FROM_ROOM, length);
        DebugInfo.normal("moveDirection: " + direction.getTypeInfo() + ",length: " + l + ",max length: " + length);
        return direction.moveDirection(ref position, l, WALL_WIDTH, HALLWAY_WIDTH);
    }

    private IHallwayContainer moveSpecificLength(int length) {
        // Moves exactly the given length, used when the hallway must reach a known room.
        return direction.moveDirection(ref position, length, WALL_WIDTH, HALLWAY_WIDTH);
    }

    private List<int> getRandomIndexes(int size) {
        // Builds a shuffled permutation of 0 to size - 1; size 0 gives an empty list.
        List<int> returnValue = new List<int>();
        for (int i = 0; i < size; i++) {
            returnValue.Add(i);
        }
        shuffleList(ref returnValue);
        return returnValue;
    }

    //zamíchá hodnoty v seznamu
    private void shuffleList(ref List<int> list) {

        // Walks n down from the end, swapping item n with item k drawn by getRandomInt(n); lists
        // of 0 or 1 items are left as they are.
        int n = list.Count;
        while (n > 1) {
            n--;
            int k = rnd.getRandomInt(n);
            int value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    private void createHallwayFromDoorways(Vector2Int position, IDirection direction, int lengthRoomHallway) {
        // Points the agent at a doorway and lays the first segment out of the room; any held-back
        // segment is written to the grid first, and the new one becomes held back and the start of
        // actualHallway.
        this.position = position;
        this.direction = direction;
        DebugInfo.normal("actual position: [" + this.position.getX() + "," + this.position.getY() + "]");
        actualHallway = moveFromRoom(lengthRoomHallway);
        collisionNet.addHallway(lastHallway, WALL_WIDTH, HALLWAY_WIDTH);
        lastHallway = actualHallway;
        DebugInfo.normal("ACTUAL DIRECTION FROM ROOM: " + direction);
        DebugInfo.normal("actual position: [" + this.position.getX() + "," + this.position.getY() + "]");
    }

    private bool createRoomIfPossible() {
        int roomHeight;
        int roomWidth;
        Vector2Int positionLeftBottomOut;

		// Asks the heading whether a room sized between MIN_ROOM and MAX_ROOM fits at the current
		// cell; on success the room is created stamped with this agent's id and written to both
		// the grid and the object map.
		if (direction.isPossibleToCreateRoom(position, out positionLeftBottomOut, out roomWidth, out roomHeight, collisionNet, WALL_WIDTH, HALLWAY_WIDTH, ICollisionNet.MIN_ROOM, ICollisionNet.MAX_ROOM)) {
			
			DebugInfo.normal (direction.getTypeInfo());
			DebugInfo.normal ("isPossibleToCreateRoom: [" + positionLeftBottomOut.getX () + "," + positionLeftBottomOut.getY () + "],width: " + roomWidth + ",height: " + roomHeight);
			
			// The room being left becomes lastRoom, and the hallway below is linked from it.
			lastRoom = actualRoom;
			actualRoom = direction.createRoom (position, positionLeftBottomOut, roomWidth, roomHeight, ICollisionNet.MIN_ROOM, agentID, WALL_WIDTH, HALLWAY_WIDTH);
			
			collisionNet.addRoom (actualRoom);
			objectMap.addRoom (actualRoom);
			
			// A lock is placed only when the pool has a key, the chance allows, and this is
			// neither the start room nor reached with NoDirection; the chosen key leaves the pool,
			// so it locks one door.
			if (keyIDsForUse.Count > 0 && agentsIntelligence.canPlaceDoor () && startRoom != actualRoom && direction != NoDirection.getInstance (rnd)) {
				DebugInfo.error (" place lock to door  place lock to door  place lock to door place lock to door  place lock to door");
				int keyIndex = rnd.getRandomInt (keyIDsForUse.Count - 1);
				
				// Keys are copied to a list so they can be indexed; e.g. with 3 keys the index
				// comes from getRandomInt(2).
				List <IKeyContainer> klice = new List<IKeyContainer> (keyIDsForUse.Keys);
				IKeyContainer someObjectKey = klice [keyIndex];
				direction.setKeyDoorByDirectionInComing (actualRoom, someObjectKey);
				keyIDsForUse.Remove (someObjectKey);
			}
			
			// A new key goes in after the lock, so it never lies behind its own door.
			if (agentsIntelligence.canPlaceKey ()) {
				IKeyContainer key = akf.createKey ();
				keyIDsForUse.Add (key, actualRoom);
				actualRoom.addKey (key);
			}
			
			if (agentsIntelligence.canPlaceHeapOfGold ()) {
				// The drawn gold count goes only into the running total; the room just gets a
				// heap.
				int numberOfGold = agentsIntelligence.getNumberOfGold ();
				totalNumberOfGold += numberOfGold;
				actualRoom.addHeapOfGold ();
			}
			
			// lastRoom is set when the agent arrived from another room: the hallway is then linked
			// at both ends, added to the map, and its held-back segment written to the grid.
			if (lastRoom != null) {
				direction.setHallwayByDirectionInComing (actualRoom, actualHallway);
				actualHallway.getStartDirection ().setHallwayByDirectionOutComing (lastRoom, actualHallway);
				actualHallway.setLeftRoom (lastRoom);
				actualHallway.setRightRoom (actualRoom);
				objectMap.addHallway (actualHallway);
				collisionNet.addHallway (lastHallway, WALL_WIDTH, HALLWAY_WIDTH);
				lastHallway = null;
			}
			// Cleared so the next hallway starts empty.
			actualHallway = null;

			return true;
		} 
        return false;
    }

    private int getRandomDirection(List<IDirection> possibleDirections)
    {
        // Random index into the list.
        return rnd.getRandomInt(possibleDirections.Count - 1);
    }

    private bool createHallwayIfPossible() {
        List<IDirection> possibleDirections;
        List<int> lengthsHallways;
        List<int> endNumbers;
        // Finds every direction a hallway can continue in from the current cell, each with a
        // maximum length; one is picked at random, a segment of random length laid, the previous
        // held-back segment written, and the new one held back and appended to actualHallway.
        if (direction.findAllPossibleDirections(out possibleDirections, out lengthsHallways, position, collisionNet, out endNumbers, WALL_WIDTH, HALLWAY_WIDTH)) {
            int numberOfDirection = getRandomDirection(possibleDirections);
            direction = possibleDirections[numberOfDirection];
            IHallwayContainer newHallway = move(lengthsHallways[numberOfDirection]);
            collisionNet.addHallway(lastHallway, WALL_WIDTH, HALLWAY_WIDTH);
            lastHallway = newHallway;
            if (actualHallway != null) {
                actualHallway = actualHallway.connectHallway(newHallway);
            } else {
                actualHallway = newHallway;
            }
            return true;
        } 
        return false;
    }

    /// <summary>
    /// klíče pro techtu místnost a jejich zacykleni, maximální cyklus je 1
    /// </summary>
    private void isItPossibleToConnectToOtherRoom(IRoomContainer actualRoom, IRoomContainer connectTo,out int nextnumberOfLock, out int nextfirstLock) {

        // Breadth-first search from the target room to the current room through neighbouring
        // rooms, with four queues moving in step: room, heading used to list its neighbours, locks
        // counted so far, and first key found. When the current room is dequeued, its values are
        // the outputs; if the queue empties first, the outputs keep the values of the last entry
        // dequeued.
        Queue<IRoomContainer> queue = new Queue<IRoomContainer>();
        Queue<int> queueLocks = new Queue<int>();
        Queue<int> firstLocks = new Queue<int>();
        Queue<IDirection> queueDirection = new Queue<IDirection>();
        
        queue.Enqueue(connectTo);
        queueLocks.Enqueue(0);
        firstLocks.Enqueue(-1);
        // The target room's neighbours are listed through NoDirection.
        queueDirection.Enqueue(NoDirection.getInstance(rnd));

        nextfirstLock = -1;
        nextnumberOfLock = 0;
        List<IRoomContainer> passedRooms = new List<IRoomContainer>();
        while (true) {
            if (queue.Count <= 0) {
                DebugInfo.error("NOT FOUND actualRoom from connectTo");
                break;
            }

            IRoomContainer room = queue.Dequeue();
            IDirection direction = queueDirection.Dequeue();
            nextnumberOfLock = queueLocks.Dequeue();
            nextfirstLock = firstLocks.Dequeue();

            // A room can be queued more than once before it is visited; later copies are skipped
            // here.
            if (passedRooms.Contains(room)) {
                continue;
            }

			passedRooms.Add (room);
			if (room == actualRoom) {
				break;
			}

            List<IRoomContainer> existingRooms;
            List<IDirection> newDirections;
            direction.findExistingRooms(room, out existingRooms, out newDirections);
            int firstLock, numberOfLock;
            for (int i = 0; i < existingRooms.Count; i++) {
                if (passedRooms.Contains(existingRooms[i])) {
                    continue;
                }

                queue.Enqueue(existingRooms[i]);
                queueDirection.Enqueue(newDirections[i]);
                // Locks are read for the room being expanded and added to each neighbour's total,
                // and a first key once found is carried on: e.g. on a path A, B, C where only B
                // has a lock with key 5, A's neighbours get -1 and B's get 5, which C's then keep.
                direction.findLocks(agentID, room, out firstLock, out numberOfLock);
                if (nextfirstLock <= -1 && firstLock > -1) {
                    firstLocks.Enqueue(firstLock);
                }
                else
                {
                    firstLocks.Enqueue(nextfirstLock);
                }
                queueLocks.Enqueue(numberOfLock + nextnumberOfLock);
            }

        }
    }

    /// <summary>
    /// vyčistí factory
    /// </summary>
    public void clear() {
        // Each pooled key is removed from the room it was placed in; the keys come from the
        // dictionary itself, so each lookup finds its room.
        List<IKeyContainer> klice = new List<IKeyContainer>(keyIDsForUse.Keys);
        for (int i = 0; i < klice.Count; i++) {
            IRoomContainer room;
            keyIDsForUse.TryGetValue(klice[i], out room);
            room.removeKey(klice[i]);
        }

        // Then the key factory, the room factory and every direction singleton are cleared.
        akf.clear();
        RoomContainerFactory.clear();

        LeftDirection.clear();
        RightDirection.clear();
        UpDirection.clear();
        DownDirection.clear();
        NoDirection.clear();
    }

    public void setStartAgentID() {
        // Sets the counter so the next agent created takes id 1.
        AGENT_NUMBER = 1;
    }
}
