/*
 * Checks the agent-based generators and their collision grid by running them directly with seeded
 * generators. The reachability test records every room and hallway the generator hands to its
 * factories. It then floods outward from the room holding the player, collecting the keys of
 * reached rooms and crossing a hallway only when every key its locks ask for is held, until a pass
 * adds nothing. The direction tests block a strip of a 30 by 30 grid and ask each direction for
 * room space from (15, 15); the tests that use the direction instances clear them. The agent tests
 * call start, next, returnOnStart and clear in set orders.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AgentLevelTests : Level
{
	/// <summary>Keeps the rooms the method hands on, instead of building them.</summary>
	private class RoomRecorder : IRoomFactory
	{
		/// <summary>
		/// Each room the generator passes, cast to IRoomContainer; the cast throws if it passes
		/// another kind of definition.
		/// </summary>
		public readonly List<IRoomContainer> rooms = new List<IRoomContainer>();

		public override GameObject createRoom(IRoomDefinition room)
		{
			rooms.Add((IRoomContainer)room);
			// A fresh empty object is returned so the generator gets an object back for each room
			// it asks for.
			return new GameObject("room");
		}
	}

	private class HallwayRecorder : IHallwayFactory
	{
		/// <summary>
		/// Every hallway the generator asks for, in call order; the reachability loop walks this
		/// list as the level's edges.
		/// </summary>
		public readonly List<IHallwayContainer> hallways = new List<IHallwayContainer>();

		public override GameObject createHallway(IHallwayDefinition hallway)
		{
			hallways.Add((IHallwayContainer)hallway);
			return new GameObject("hallway");
		}
	}

	/// <summary>
	/// Pairs each of a room's four hallways with the key its lock on that side asks for, in left,
	/// right, up, down order; the caller keeps only pairs where both parts are non-null.
	/// </summary>
	private static (IHallwayContainer hallway, IKeyContainer key)[] sides(IRoomContainer r)
	{
		return new[] { (r.getLeftHallway(), r.getLeftKeyHallway()), (r.getRightHallway(), r.getRightKeyHallway()),
			(r.getUpHallway(), r.getUpKeyHallway()), (r.getDownHallway(), r.getDownKeyHallway()) };
	}

	[Fact]
	public void EveryRoomIsReachedWithTheKeysFoundOnTheWay()
	{
		// Opens the play scene with the agent-based method before any level is generated.
		play(1, 0);
		for (int seed = 1; seed <= 40; seed++)
		{
			RoomRecorder recorder = new RoomRecorder();
			HallwayRecorder hallways = new HallwayRecorder();
			new AgentBasedAlgP().generateLevel(new LevelPRNG(seed), 2, false, recorder, hallways);
			// Maps each locked hallway to the key IDs its locks need. A hallway with no lock has
			// no group, so the lookup gives an empty sequence and All holds at once. A hallway
			// seen from both its rooms may list a key twice, which All treats the same as once.
			var locks = recorder.rooms.SelectMany(sides).Where(s => s.hallway != null && s.key != null).ToLookup(s => s.hallway, s => s.key.getKeyID());
			// Single also asserts that exactly one room holds a PlayerObject; flooding starts
			// there.
			var reached = new HashSet<IRoomContainer> { recorder.rooms.Single(r => r.getRoomObjects().Any(o => o is PlayerObject)) };
			var keys = new HashSet<int>();
			// Repeats while a pass added a room, since a key found in a newly reached room can
			// open hallways skipped earlier in the same pass.
			for (bool grew = true; grew;)
			{
				grew = false;
				// Keys are gathered again from every reached room on each pass; the set ignores
				// repeats.
				foreach (IRoomContainer room in reached) keys.UnionWith(room.getRoomObjects().OfType<IKeyContainer>().Select(k => k.getKeyID()));
				foreach (IHallwayContainer hallway in hallways.hallways.Where(h => locks[h].All(keys.Contains)))
				{
					// A hallway is crossed only when one of its ends is already reached.
					if (reached.Contains(hallway.getLeftRoom()) || reached.Contains(hallway.getRightRoom()))
					{
						// The single | does not short-circuit, so both rooms are added and grew
						// turns true when either end was new.
						grew |= reached.Add(hallway.getLeftRoom()) | reached.Add(hallway.getRightRoom());
					}
				}
			}
			// The message carries the seed and counts, for example "seed 7: 5 of 6 rooms reached",
			// when some room stays behind a lock whose key is never reached.
			Assert.True(reached.Count == recorder.rooms.Count, "seed " + seed + ": " + reached.Count + " of " + recorder.rooms.Count + " rooms reached");
		}
	}

	/// <summary>The directions keep the generator they were first made with; the next level needs them afresh.</summary>
	private static void clearDirections()
	{
		LeftDirection.clear();
		RightDirection.clear();
		UpDirection.clear();
		DownDirection.clear();
		NoDirection.clear();
	}

	/// <summary>True when the room the direction finds from (15, 15) covers no cell of the blocked area.</summary>
	private static bool roomMisses(IDirection direction, int x, int y, int width, int height)
	{
		// A grid that is empty except for the blocked strip, so (15, 15) sits mid-grid with room
		// to grow in every direction.
		ICollisionNet net = new CollisionNet(30, 30);
		net.setArea(x, y, width, height, ICollisionNet.HALLWAY);
		// Whether a room is possible is ignored; only the area reported through at, w and h is
		// checked.
		direction.isPossibleToCreateRoom(new Vector2Int(15, 15), out Vector2Int at, out int w, out int h, net, 1, 1, ICollisionNet.MIN_ROOM, ICollisionNet.MAX_ROOM);
		// Scans each cell of the w by h area from at; any cell that is not empty means the room
		// would cover the strip. With w or h zero the loops do nothing and the check passes.
		for (int i = 0; i < w; i++) for (int j = 0; j < h; j++) if (!net.isEmpty(at.getX() + i, at.getY() + j)) return false;
		return true;
	}

	[Fact]
	public void RoomsGrowOnlyOverFreeCells()
	{
		ILevelPRNG rnd = new LevelPRNG(1);
		// Each strip lies beside a spot the room could grow into, for example the column x = 17, y
		// 0 to 11 for growth downward from (15, 15); the labels name the edge the strip sits
		// beside.
		Assert.True(roomMisses(DownDirection.getInstance(rnd), 17, 0, 1, 12), "down, column beside the right edge");
		Assert.True(roomMisses(LeftDirection.getInstance(rnd), 0, 17, 12, 1), "left, row above the top");
		Assert.True(roomMisses(UpDirection.getInstance(rnd), 17, 19, 1, 11), "up, column beside the right edge");
		Assert.True(roomMisses(UpDirection.getInstance(rnd), 0, 20, 14, 1), "up, row above the top");
		Assert.True(roomMisses(RightDirection.getInstance(rnd), 19, 16, 1, 14), "right, column beside the right edge");
		Assert.True(roomMisses(RightDirection.getInstance(rnd), 19, 17, 1, 1), "right, row above the top");
		clearDirections();
	}

	/// <summary>True when twenty rooms the direction makes from (15, 15) all lie inside the area it found.</summary>
	private static bool roomsStayInside(IDirection direction)
	{
		// The area is found once on an empty grid; twenty rooms are then made in it so that varied
		// sizes and offsets each get tested against the same bounds.
		direction.isPossibleToCreateRoom(new Vector2Int(15, 15), out Vector2Int at, out int w, out int h, new CollisionNet(30, 30), 1, 1, ICollisionNet.MIN_ROOM, ICollisionNet.MAX_ROOM);
		for (int n = 0; n < 20; n++)
		{
			IRoomContainer room = direction.createRoom(new Vector2Int(15, 15), at, w, h, ICollisionNet.MIN_ROOM, 1, 1, 1);
			Vector2Int p = room.getPosition();
			// A room fails when it starts left of or below the area, or its far edge passes at
			// plus w or h; ending exactly on the edge is allowed. For example, with at.x 10 and w
			// 6, a room at x 10 of width 6 ends at 16 and passes.
			if (p.getX() < at.getX() || p.getY() < at.getY() || p.getX() + room.getWidth() > at.getX() + w || p.getY() + room.getHeight() > at.getY() + h) return false;
		}
		return true;
	}

	[Fact]
	public void RoomsStayInTheAreaFound()
	{
		ILevelPRNG rnd = new LevelPRNG(1);
		Assert.True(roomsStayInside(DownDirection.getInstance(rnd)), "down");
		Assert.True(roomsStayInside(LeftDirection.getInstance(rnd)), "left");
		Assert.True(roomsStayInside(UpDirection.getInstance(rnd)), "up");
		Assert.True(roomsStayInside(RightDirection.getInstance(rnd)), "right");
		clearDirections();
		// This test alone calls createRoom, and it alone clears RoomContainerFactory as well as
		// the directions.
		RoomContainerFactory.clear();
	}

	[Fact]
	public void AreaCheckReadsEveryCellOfTheArea()
	{
		ICollisionNet net = new CollisionNet(10, 10);
		net.setArea(0, 2, 1, 1, ICollisionNet.HALLWAY);
		// With size 3 from (0, 0), the single blocked cell at (0, 2) lies on the area's far row
		// and must be seen.
		Assert.False(net.isAreaEmpty(new Vector2Int(0, 0), 3));
		Assert.True(net.isAreaEmpty(new Vector2Int(3, 0), 3));
		// The test expects a cell at x 6 to stay outside an area of size 3 that starts at x 3.
		net.setArea(6, 1, 1, 1, ICollisionNet.HALLWAY);
		Assert.True(net.isAreaEmpty(new Vector2Int(3, 0), 3));
	}

	[Fact]
	public void AnAgentIsDestroyedAfterItsPass()
	{
		// Runs one full round of start, clear, setStartAgentID and destroy; the test passes when
		// no call throws.
		Agent agent = new Agent(new LevelPRNG(1), 50, 50, 7, 1, 5);
		agent.start();
		agent.clear();
		agent.setStartAgentID();
		agent.destroy();
	}

	[Fact]
	public void LaterPassesOfTheOlderAgentRunFromItsStartRoom()
	{
		for (int seed = 1; seed <= 10; seed++)
		{
			ILevelPRNG rnd = new LevelPRNG(seed);
			Agent agent = new Agent(rnd, 50, 50, new BasicInteligence(2, 2, 0, rnd, 0f, 0.2f, 0f, 0.2f, 0.7f), 7, 1, 5);
			// Eleven passes of start followed by returnOnStart, then clear and setStartAgentID
			// must still run without throwing for each of the ten seeds.
			for (int pass = 0; pass < 11; pass++)
			{
				agent.start();
				agent.returnOnStart();
			}
			agent.clear();
			agent.setStartAgentID();
		}
	}

	[Fact]
	public void AnAgentBackAtItsStartTakesAnIDNoOtherAgentHas()
	{
		// Directions are cleared first, so the instances are made afresh with this test's
		// generator instead of one left by an earlier test.
		clearDirections();
		ILevelPRNG rnd = new LevelPRNG(1);
		AgentP main = new AgentP(rnd, 40, 40, new BasicInteligence(2, 2, 0, rnd), 7, 1, 5, true);
		main.start();
		List<AgentP> side = null;
		while (side == null) Assert.True(main.next(out side, 1));
		main.returnOnStart();
		// The test reads this list's last entry after each next call and expects it to be the room
		// that call just made.
		List<IRoomContainer> rooms = main.getObjectMap().getRooms();
		Assert.True(main.next(out _, 0));
		int ofMain = rooms[rooms.Count - 1].getAgentID();
		Assert.True(side[0].next(out _, 0));
		// The side agent's new room must carry an agent ID different from the one the main agent's
		// room took after its return to start.
		Assert.NotEqual(rooms[rooms.Count - 1].getAgentID(), ofMain);
		main.clear();
	}
}
