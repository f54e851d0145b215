/*
 * Grows a dungeon on a grid by walking an agent from room to room. Each pass of start places
 * rooms, joins them with hallways built segment by segment from room doorways, and drops keys,
 * locked doors and gold as the intelligence decides. Every pass writes into the same collision
 * net, which answers where space is free, and the same object map, which holds the built rooms and
 * hallways. The caller runs start, then returnOnStart before each further pass, and clear after
 * the last one before reading the map. Only the pass whose ID equals MAIN_AGENT_ID places the
 * player and the portal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Agent : IAgent
{
    /// <summary>
    /// Only the pass carrying this ID adds the portal and the player. Only the other passes may
    /// link into an existing room.
    /// </summary>
    private static int MAIN_AGENT_ID = 1;
    /// <summary>
    /// Next ID to hand out, shared by all agents. The constructors and returnOnStart bump it, and
    /// setStartAgentID resets it to 1.
    /// </summary>
    private static int AGENT_NUMBER = 1;
    /// <summary>
    /// Cell widths passed to every movement, room and collision call; all of those calls must use
    /// the same values.
    /// </summary>
    public static int WALL_WIDTH = 1;
    public static int HALLWAY_WIDTH = 1;
    private int agentID;

    private Vector2Int position;
    /// <summary>
    /// Hallway being built from the current room's doorway. Segments are chained onto it until a
    /// room is placed or the walk dead-ends, and then it goes back to null.
    /// </summary>
    private IHallwayContainer actualHallway;
    /// <summary>
    /// Newest hallway segment. It stays out of collisionNet until a further segment or room follows
    /// it, and only then is it added.
    /// </summary>
    private IHallwayContainer lastHallway;

    private IRoomContainer startRoom;
    private IRoomContainer actualRoom;
    private IRoomContainer lastRoom;
    /// <summary>
    /// Keys placed but not yet used on a door, each mapped to the room it lies in. A key leaves
    /// this map once it locks a door, and clear takes whatever is left out of its room.
    /// </summary>
    private Dictionary<IKeyContainer, IRoomContainer> keyIDsForUse;

    private IDirection direction;
    private ILevelPRNG rnd;
    private ICollisionNet collisionNet;
    private IObjectMap objectMap;

    /// <summary>
    /// Sum of the gold amounts drawn for heaps. The main pass hands it to addPlayer.
    /// </summary>
    private int totalNumberOfGold;
    /// <summary>
    /// Room budget of the current pass: mainRoomLength on the first pass, then a value drawn
    /// between minRoomLength and maxRoomLength by each returnOnStart.
    /// </summary>
    private int roomLength;
    private int minRoomLength;
    private int maxRoomLength;
    /// <summary>
    /// Rooms added so far in the current pass; returnOnStart resets it to 0.
    /// </summary>
    private int actualRoomLength;
   
    private AgentKeyFactory akf;

    private IIntelligence agentsIntelligence;

    /// <summary>
    /// Draws a random start cell inside width by height. It uses a default intelligence with
    /// int.MaxValue in the argument slot where generateLevel passes maxLocksToConnect; otherwise it
    /// matches the other constructor.
    /// </summary>
    public Agent(ILevelPRNG rnd, int width, int height, int mainRoomLength, int minRoomLength, int maxRoomLength)
    {
        position = new Vector2Int(rnd.getRandomInt(0, width - 1), rnd.getRandomInt(0, height - 1));
        
        this.rnd = rnd;
        // The first agent made after setStartAgentID gets ID 1 and so becomes the main agent.
        agentID = AGENT_NUMBER++;
        collisionNet = new CollisionNet(width, height);
        objectMap = new ObjectMap();
        keyIDsForUse = new Dictionary<IKeyContainer, IRoomContainer>();
        agentsIntelligence = new BasicInteligence(2,2, int.MaxValue, rnd);
        akf = AgentKeyFactory.getInstace();
        this.minRoomLength = minRoomLength;
        this.maxRoomLength = maxRoomLength;
        this.roomLength = mainRoomLength;
    }

    public Agent(ILevelPRNG rnd, int width, int height, IIntelligence agentsIntelligence, int mainRoomLength, int minRoomLength, int maxRoomLength)
    {
        position = new Vector2Int(rnd.getRandomInt(0, width - 1), rnd.getRandomInt(0, height - 1));
        
        this.rnd = rnd;
        agentID = AGENT_NUMBER++;
        collisionNet = new CollisionNet(width, height);
        objectMap = new ObjectMap();
        keyIDsForUse = new Dictionary<IKeyContainer, IRoomContainer>();
        this.agentsIntelligence = agentsIntelligence;
        akf = AgentKeyFactory.getInstace();
        this.minRoomLength = minRoomLength;
        this.maxRoomLength = maxRoomLength;
        this.roomLength = mainRoomLength;
    }

    public override IObjectMap getObjectMap()
    {
        return objectMap;
    }

    public override ICollisionNet getCollisionNet()
    {
        return collisionNet;
    }

    /// <summary>
    /// Readies the next pass: a new ID, the walk set back to the start room's outer bottom-left
    /// point with no direction, and a fresh room budget. It needs startRoom, so it must follow at
    /// least one start.
    /// </summary>
    public override void returnOnStart()
    {
        // Both counters move together, so agentID stays one below AGENT_NUMBER: after the first
        // pass agentID is 2, then 3, and so on, and it no longer matches MAIN_AGENT_ID.
        agentID++;
        AGENT_NUMBER++;
        position = startRoom.getLeftBottomOut();
        lastHallway = null;
        lastRoom = null;
        actualRoom = startRoom;
        this.direction = NoDirection.getInstance(rnd);
        actualRoomLength = 0;
        roomLength = rnd.getRandomInt(minRoomLength, maxRoomLength);
    }


    public override Vector2 getStartPosition()
    {
        return default(Vector2);
    }

    /// <summary>
    /// Drops the collision net and the object map, and destroys the hallway and rooms the agent
    /// still holds.
    /// </summary>
    public override void destroy()
    {
        this.collisionNet = null;
        this.objectMap.destroy();
        this.objectMap = null;
        this.position = null;

        // start ends with no hallway in hand, and a pass that built a single room has no lastRoom.
        if (this.actualHallway != null) this.actualHallway.destroy();
        this.actualHallway = null;


        if (this.actualRoom != null) this.actualRoom.destroy();
        this.actualRoom = null;


        if (this.lastRoom != null) this.lastRoom.destroy();
        this.lastRoom = null;

        this.keyIDsForUse = null;
       
    }

    /// <summary>
    /// Runs one pass. It first picks a room to grow from, then keeps extending from the current
    /// room until one of these happens: the room budget runs out, no doorway leads anywhere, a link
    /// to an existing room is made, or every tried doorway dead-ends.
    /// </summary>
    public override void start()
    {
        collisionNet.print();
        DebugInfo.normal("-------------------------------------------");

        // The walk restarts at the start room with no direction, so createRoomIfPossible will not
        // put a lock on a room placed straight from here.
        actualRoom = startRoom;
        lastRoom = actualRoom;
        actualHallway = null;
        this.direction = NoDirection.getInstance(rnd);

        // On the first pass actualRoom is null, so this returns at once and the next call places
        // the first room; later passes have no hallway in hand to link a room placed here.
        moveExistingRoom();

        // First pass only: places the start room at the random position drawn in the constructor.
        if (startRoom == null) createRoomIfPossible();

        if (startRoom == null)
        {
            startRoom = actualRoom;
        }

        DebugInfo.normal("AFTER MOVE EXISTING ROOM!!!-!" );
        actualRoom.print();
        collisionNet.print();
        DebugInfo.normal("-------------------------------------------");

        while (true)
        {


            // Asks the incoming direction for the current room's doorways. Each doorway comes with
            // its direction, free length, start position and an end number that
            // collisionNet.isRoom can test; all four lists share the same indexes.
            if (actualRoomLength < roomLength && direction.getPossibleDirectionsFromRoom(actualRoom, out List<IDirection> directions, out List<int> lengthsRoomHallway, out List<Vector2Int> positions, collisionNet, out List<int> endNumbers, WALL_WIDTH, HALLWAY_WIDTH))
            {
               
                // A successful link to another room ends the pass at once, even with room budget
                // left.
                if (createConnectionToExistingRoom( directions,  lengthsRoomHallway,
                 positions,  endNumbers))
                { 

                    DebugInfo.warning("CREATE CONNECTION TO EXISTING ROOM TRUE!!!!");
                    collisionNet.print();
                    DebugInfo.normal("-------------------------------------------");
                    
                    break;
                }
                else
                {
                    collisionNet.print();

                    // A shuffled doorway order, so the tried doorways are picked at random without
                    // repeats.
                    List<int> randomIndexes = getRandomIndexes(directions.Count);

                   int numberOfWays = agentsIntelligence.getNumberOfPossibleHallwaysFromHallway();
                    

                    // At most numberOfWays doorways are tried. For example, with 2 allowed but
                    // only one doorway found, just that one is tried.
                    if(directions.Count< numberOfWays) numberOfWays = directions.Count;
                    Boolean isRoomCreated = false;
                    for (int cc = 0; cc < numberOfWays; cc++)
                    {
                        int newIndex = randomIndexes[cc];
                        createHallwayFromDoorways(positions[newIndex], directions[newIndex], lengthsRoomHallway[newIndex]);
                        
                        // Keeps adding segments from the hallway's end until a room fits there.
                        // The assignment records whether the last attempt placed a room.
                        while (!(isRoomCreated = createRoomIfPossible()))
                        {
                            if (!createHallwayIfPossible())
                            {
                                DebugInfo.normal("!createHallwayIfPossible(): " + actualHallway.getStraightHallways().Count);
                                // Dead end: the unfinished hallway is taken back out of the
                                // collision net, and the next doorway is tried.
                                collisionNet.removeHallway(actualHallway, WALL_WIDTH, HALLWAY_WIDTH);
                                lastHallway = null;
                                break;
                            }
                            DebugInfo.normal("CREATE ROOM IF POSSIBLE IF NOT CREATE HALLWAY!!!!");
                            collisionNet.print();
                            DebugInfo.normal("-------------------------------------------");

                        }

                        // The placed room is now actualRoom, so the outer loop grows from it next.
                        if (isRoomCreated)
                        {
                            actualRoomLength++;
                            break;
                        }

                        actualHallway = null;
                    }
                    // No tried doorway led to a room, so the pass stops.
                    if (!isRoomCreated)
                    {
                        break;
                    }
                }
            }
            else
            {
                DebugInfo.normal("FAILED TO FIND WAY FROM ROOM");
                collisionNet.removeHallway(actualHallway, WALL_WIDTH, HALLWAY_WIDTH);
                break;
            }
        }
        // The main pass puts the portal in its last room and the player in its first room, along
        // with the gold total counted so far.
        if (agentID == MAIN_AGENT_ID)
        {
            actualRoom.addPortal();
            startRoom.addPlayer(totalNumberOfGold);
        }
    }
    
    private double getRatioOfWWandHW()
    {
        return (double)WALL_WIDTH / HALLWAY_WIDTH;
    }
   
    /// <summary>
    /// Jumps to a neighbouring room already built; jumpsLeft caps this at about 41 jumps so two linked
    /// rooms cannot bounce forever.
    /// </summary>
    private void moveExistingRoom()
    {
        // room = null only once agent#MAIN_AGENT_ID
        if (actualRoom == null)
        {
            return;
        }
        int jumpsLeft = 40;
        DebugInfo.normal("(agentsIntelligence.canMoveExistingRoom()) && direction.findExistingRooms :"+ direction.getTypeInfo());
        // Jumps go on while the current room has built neighbours and either the intelligence
        // allows a move or no free doorway leaves the room. A boxed-in room is therefore left for
        // a neighbour when one exists.
        while (direction.findExistingRooms(actualRoom, out List<IRoomContainer> existingRooms, out List<IDirection> dir) && 
        (agentsIntelligence.canMoveExistingRoom() ||
        (!direction.getPossibleDirectionsFromRoom(actualRoom, out List<IDirection> directions, out List<int> lengthsRoomHallway, out List<Vector2Int> positions, collisionNet, out List<int> endNumbers,
        WALL_WIDTH, HALLWAY_WIDTH))))
        { 
            if (jumpsLeft < 0) break;
            jumpsLeft--;
            int index =rnd.getRandomInt(existingRooms.Count-1);
            actualRoom = existingRooms[index];
            DebugInfo.normal("index: " +index );
            DebugInfo.normal("existingRooms.Count: " +existingRooms.Count );
            // The walk takes the direction that leads into the chosen room, and that direction
            // later yields the doorways.
            direction = dir[index];
            lastRoom = actualRoom;

        }
    }
   
    /// <summary>
    /// Tries to end the pass by joining the current room to a room already built. Only non-main
    /// passes do this, and only from a room they placed themselves. The first doorway that ends in
    /// a room with no hallway on that side, and whose lock count the intelligence accepts, is used.
    /// </summary>
    private Boolean createConnectionToExistingRoom(List<IDirection> directions, List<int> lengthsRoomHallway, List<Vector2Int> positions, List<int> endNumbers)
    {
        if (agentID != MAIN_AGENT_ID && agentID == actualRoom.getAgentID())
        {
            List<int> endRoomHallwayIndexes = getPossibleHalwayToRoomCollision(endNumbers);
            
            if (endRoomHallwayIndexes.Count > 0 && agentsIntelligence.canConnectToOtherRoom() )
            {  DebugInfo.warning("endRoomHallwayIndexes.Count: " +endRoomHallwayIndexes.Count);
                for(int cc=0; cc<endRoomHallwayIndexes.Count; cc++){
                int randomIndex = endRoomHallwayIndexes[cc];
                IDirection randomDirection = directions[randomIndex];
                Vector2Int randomPosition = positions[randomIndex];
                int randomLength = lengthsRoomHallway[randomIndex];
                Vector2Int collisionDetectionPoint = randomDirection.getCollisionPoint(randomPosition, randomLength);

                // The way's end point is looked up in the collision net to find which room it
                // hits, and that room is then fetched from the object map.
                int roomID = collisionNet.getRoomIDByCollisionPoint(collisionDetectionPoint.getX(), collisionDetectionPoint.getY());
                IRoomContainer randomRoom = objectMap.findRoomByID(roomID);
                if (!randomRoom.isHallwayByDirectionIn(randomDirection))
                {
                    // Counts the locks met along existing links between the two rooms, so the
                    // intelligence judges the link by that count.
                    isItPossibleToConnectToOtherRoom(actualRoom, randomRoom, out int nextNumberOfLock, out int nextFirstLock);
                    if (agentsIntelligence.testConnectToOtherRoom(nextNumberOfLock))
                    {
                        connectToOtherRoom(randomDirection, randomPosition, randomLength, randomRoom, nextFirstLock);
                        return true;
                    }
                }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the positions in endNumbers whose value is a room. For end numbers [a, b, c] where
    /// only b is a room, the result is [1]; these positions index the parallel doorway lists.
    /// </summary>
    private List<int> getPossibleHalwayToRoomCollision(List<int> endNumbers)
    {
        List<int> endRoomHallwayIndexes = new List<int>();
        int indexEndRoomHallwayIndexes = 0;
        foreach (int n in endNumbers)
        {
           
            if (collisionNet.isRoom(n))
            {DebugInfo.error("collisionNet.isRoom(n) ");
                endRoomHallwayIndexes.Add(indexEndRoomHallwayIndexes);
            }
            indexEndRoomHallwayIndexes++;
        }
        return  endRoomHallwayIndexes;

    }

    /// <summary>
    /// Builds the linking hallway from the chosen doorway, ties it to both rooms and commits it to
    /// both maps.
    /// </summary>
    private void connectToOtherRoom(IDirection randomDirection, Vector2Int randomPosition, int randomLength, IRoomContainer randomRoom, int firstKey)
    {
        this.direction = randomDirection;
        this.position = randomPosition;
        // Walks one cell more than the measured free length.
        IHallwayContainer newActualHallway = moveSpecificLength(randomLength + 1);
        if (actualHallway == null)
        {
            actualHallway = newActualHallway;
        }
        else
        {
            actualHallway.connectHallway(newActualHallway);
        }
        direction.setHallwayByDirectionInComing(randomRoom, actualHallway);
        // A positive first lock found on the path locks the new door with a key carrying that
        // lock's ID.
        if (firstKey > 0)
        {
            direction.setKeyDoorByDirectionInComing(randomRoom, akf.createKey(firstKey));
        }
        actualHallway.getStartDirection().setHallwayByDirectionOutComing(actualRoom, actualHallway);
        actualHallway.setLeftRoom(actualRoom);
        actualHallway.setRightRoom(randomRoom);
        objectMap.addHallway(actualHallway);
        collisionNet.addHallway(newActualHallway, WALL_WIDTH, HALLWAY_WIDTH);
        // Both are cleared so that destroy and later steps do not touch the committed hallway.
        lastHallway = null;
        actualHallway = null;
    }

    

    /// <summary>
    /// Moves position by a random length from MIN_SHIFT_LENGTH up to length and returns the segment
    /// walked; moveDirection updates position through ref.
    /// </summary>
    private IHallwayContainer move(int length)
    {
        int len = rnd.getRandomInt(IDirection.MIN_SHIFT_LENGTH, length);
        DebugInfo.normal("moveDirection: " + direction.getTypeInfo()+",length: "+len +",max length: " + length);
        return direction.moveDirection(ref position, len, WALL_WIDTH, HALLWAY_WIDTH);
    }

    /// <summary>
    /// Same as move, but uses the lower bound meant for the first segment out of a room.
    /// </summary>
    private IHallwayContainer moveFromRoom(int length)
    {
        int len = rnd.getRandomInt(IDirection.MIN_SHIFT_LENGTH_FROM_ROOM, length);
        DebugInfo.normal("moveDirection: " + direction.getTypeInfo()+",length: "+len +",max length: " + length);
        return direction.moveDirection(ref position, len, WALL_WIDTH, HALLWAY_WIDTH);
    }

    private IHallwayContainer moveSpecificLength(int length)
    {
        return direction.moveDirection(ref position, length, WALL_WIDTH, HALLWAY_WIDTH);
    }

    /// <summary>
    /// Returns the numbers 0 to size-1 in shuffled order; size 0 gives an empty list.
    /// </summary>
    private List<int> getRandomIndexes(int size)
    {
        List<int> indexes = new List<int>();
        for (int n = 0; n < size; n++)
        {
            indexes.Add(n);
        }
        shuffleList(ref indexes);
        return indexes;
    }

    /// <summary>
    /// Walks n down from the last index, swapping each slot with a slot k drawn by getRandomInt(n).
    /// Lists of 0 or 1 items stay unchanged.
    /// </summary>
    private void shuffleList(ref List<int> list)
    {
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rnd.getRandomInt(n);
             int value = list[k];  
           list[k] = list[n];  
           list[n] = value;  
        }
    }

    /// <summary>
    /// Starts a hallway at a doorway. It sets the walk's position and direction, takes a first
    /// segment, commits the previous pending segment to the collision net and makes the new segment
    /// pending.
    /// </summary>
    private void createHallwayFromDoorways(Vector2Int position, IDirection direction, int lengthRoomHallway)
    {
        this.position = position;
        this.direction = direction;
         DebugInfo.normal("actual position: [" + this.position.getX() +"," + this.position.getY()+"]");
        actualHallway = moveFromRoom(lengthRoomHallway);
        collisionNet.addHallway(lastHallway, WALL_WIDTH, HALLWAY_WIDTH);
        lastHallway = actualHallway;
        DebugInfo.normal("ACTUAL DIRECTION FROM ROOM: " + direction);
        DebugInfo.normal("actual position: [" + this.position.getX() +"," + this.position.getY()+"]");
    }

    /// <summary>
    /// Tries to fit a room where the walk stands. On success it places the room in both maps, may
    /// lock its entrance or add a key or gold, and links it to the previous room through the
    /// current hallway. When no room fits, it returns false and changes nothing.
    /// </summary>
    private Boolean createRoomIfPossible()
    {
        Vector2Int point;
        if (direction.isPossibleToCreateRoom(position, out point, out int width, out int height, collisionNet, WALL_WIDTH, HALLWAY_WIDTH, ICollisionNet.MIN_ROOM, ICollisionNet.MAX_ROOM))
        {
           
            DebugInfo.normal( direction.getTypeInfo()) ;
            DebugInfo.normal("isPossibleToCreateRoom: [" + point.getX() +"," + point.getY()+ "],width: "+width+",height: " + height );
            // The room being left becomes lastRoom. For the very first room both are null, so no
            // hallway is linked.
            lastRoom = actualRoom;
            actualRoom = direction.createRoom(position, point, width, height, ICollisionNet.MIN_ROOM, agentID, WALL_WIDTH, HALLWAY_WIDTH);
            collisionNet.addRoom(actualRoom);
            objectMap.addRoom(actualRoom);
            // рандом
            if ((keyIDsForUse.Count > 0) && agentsIntelligence.canPlaceDoor() && (startRoom != actualRoom) && (direction != NoDirection.getInstance(rnd)))
            {
                DebugInfo.error(" place lock to door  place lock to door  place lock to door place lock to door  place lock to door");
                // Picks a random unused key; removing it from the map means each key locks at most
                // one door.
                int i = rnd.getRandomInt(keyIDsForUse.Count - 1);
                List<IKeyContainer> tempKeys = new List<IKeyContainer>(keyIDsForUse.Keys);
                IKeyContainer key = tempKeys[i];
                direction.setKeyDoorByDirectionInComing(actualRoom, key);
                keyIDsForUse.Remove(key);
            }
            // A new key goes in after the lock, so it never lies behind its own door.
            if (agentsIntelligence.canPlaceKey())
            {
                IKeyContainer key = akf.createKey();
                keyIDsForUse.Add(key, actualRoom);
                actualRoom.addKey(key);
                
            }
            if (agentsIntelligence.canPlaceHeapOfGold() )
            {
                int numberOfGold = agentsIntelligence.getNumberOfGold();
                // The amount only feeds the total; addHeapOfGold is called without it.
                totalNumberOfGold += numberOfGold;
                actualRoom.addHeapOfGold();
            }
            if (lastRoom != null)
            {
                direction.setHallwayByDirectionInComing(actualRoom, actualHallway);
                actualHallway.getStartDirection().setHallwayByDirectionOutComing(lastRoom, actualHallway);
                actualHallway.setLeftRoom(lastRoom);
                actualHallway.setRightRoom(actualRoom);
                objectMap.addHallway(actualHallway);
                // The pending segment is committed now that the hallway ends in a room.
                collisionNet.addHallway(lastHallway, WALL_WIDTH, HALLWAY_WIDTH);
                lastHallway=null;
                
            }
            actualHallway = null;
            return true;
        }
        return false;
    }

    private int getRandomDirection(List<IDirection> possibleDirections)
    {
        
        return rnd.getRandomInt(possibleDirections.Count - 1);
    }

    /// <summary>
    /// Extends the hallway from its end: it picks a random free direction, walks a random length in
    /// it, commits the previous pending segment and chains the new one on. It returns false when no
    /// direction is free, leaving everything as it was.
    /// </summary>
    private Boolean createHallwayIfPossible()
    {
        if (direction.findAllPossibleDirections(out List<IDirection> possibleDirections, out List<int> lengths, position, collisionNet, out List<int> endNumbers,
         WALL_WIDTH, HALLWAY_WIDTH))
        {
            int rndDirFromPos = getRandomDirection(possibleDirections);
            direction = possibleDirections[rndDirFromPos];
            IHallwayContainer newHallway = move(lengths[rndDirFromPos]);
            collisionNet.addHallway(lastHallway, WALL_WIDTH, HALLWAY_WIDTH);
            lastHallway = newHallway;
            if (actualHallway != null)
            {
                // The chain returned by connectHallway becomes the hallway being built.
                actualHallway = actualHallway.connectHallway(newHallway);
            }
            else
            {
                actualHallway=newHallway;
            }
            return true;

        }
        return false;
    }

    /// <summary>
    /// Breadth-first search over built room links, from connectTo back to actualRoom. Each queue
    /// entry carries the lock count summed along its path and the first lock met, and findLocks
    /// reports these for the room being expanded. For example, if connectTo reports 1 lock with
    /// first lock 3 and the next room reports 2 locks, reaching actualRoom through both gives 3
    /// locks with first lock 3. The outs hold the values of the last entry taken, which is
    /// actualRoom's entry when it is found.
    /// </summary>
    private void isItPossibleToConnectToOtherRoom(IRoomContainer actualRoom, IRoomContainer connectTo, out int nextnumberOfLock, out int nextfirstLock)
    {
        Queue<IRoomContainer> queueRoom = new Queue<IRoomContainer>();
        Queue<int> queueLocks = new Queue<int>();
        Queue<int> firstLocks = new Queue<int>();
        Queue<IDirection> queueDirection = new Queue<IDirection>();
       
        queueRoom.Enqueue(connectTo);
        queueLocks.Enqueue(0);
        firstLocks.Enqueue(-1);
        queueDirection.Enqueue(NoDirection.getInstance(rnd));
        nextfirstLock = -1;
        nextnumberOfLock = 0;
       
        List<IRoomContainer> passed = new List<IRoomContainer>();
        while(true){
             if (queueRoom.Count <= 0)
            {
                DebugInfo.error("NOT FOUND actualRoom from connectTo");
                break;
            }
            IRoomContainer actualQueueRoom = queueRoom.Dequeue();
       
            IDirection actualQueueDirection = queueDirection.Dequeue();
            nextnumberOfLock = queueLocks.Dequeue();
            nextfirstLock = firstLocks.Dequeue();
            // A room can be queued twice before it is expanded; the second copy is skipped.
            if (passed.Contains(actualQueueRoom))
            {
                continue;
            }
           
            passed.Add(actualQueueRoom);
            if (actualQueueRoom == actualRoom)
            {
                break;
            }
            
            actualQueueDirection.findExistingRooms(actualQueueRoom, out List<IRoomContainer> possibleRooms, out List<IDirection> possibleDirections);
         
            for (int j = 0; j < possibleRooms.Count; j++)
            {
                if (passed.Contains(possibleRooms[j]))
                {
                    continue;
                }
                queueRoom.Enqueue(possibleRooms[j]);
                queueDirection.Enqueue(possibleDirections[j]);
                actualQueueDirection.findLocks(agentID,actualQueueRoom, out int firstLock, out int numberOfLock);
                // Once a path has a first lock, that lock is kept. Only a path with none yet takes
                // this room's first lock.
                if(nextfirstLock <= -1 && firstLock>-1){
                    firstLocks.Enqueue(firstLock);
                }
                else{
                 firstLocks.Enqueue(nextfirstLock);
                }
                queueLocks.Enqueue(numberOfLock + nextnumberOfLock);
            }
        }
    }

    

    /// <summary>
    /// Keys never used on a door are taken out of their rooms, so no leftover keys stay in the
    /// level; the key and room numbering and the directions (which keep the level's generator)
    /// start afresh, so the next level of the same seed is the same.
    /// </summary>
    public void clear()
    {
        List<IKeyContainer> tempKeys = new List<IKeyContainer>(keyIDsForUse.Keys);
        IRoomContainer room;
        for (int i = 0; i < tempKeys.Count; i++)
        {
            keyIDsForUse.TryGetValue(tempKeys[i], out room);
            room.removeKey(tempKeys[i]);
        }
        akf.clear();
        RoomContainerFactory.clear();
        LeftDirection.clear();
        RightDirection.clear();
        UpDirection.clear();
        DownDirection.clear();
        NoDirection.clear();
    }

    /// <summary>
    /// Resets the shared numbering, so the next Agent created gets ID 1 and is the main agent.
    /// </summary>
    public void setStartAgentID()
    {
        AGENT_NUMBER = 1;
    }
}
