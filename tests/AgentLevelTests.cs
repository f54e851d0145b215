using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AgentLevelTests : Level
{
	/// <summary>Keeps the rooms the method hands on, instead of building them.</summary>
	private class RoomRecorder : IRoomFactory
	{
		public readonly List<IRoomContainer> rooms = new List<IRoomContainer>();

		public override GameObject createRoom(IRoomDefinition room)
		{
			rooms.Add((IRoomContainer)room);
			return new GameObject("room");
		}
	}

	private class HallwayRecorder : IHallwayFactory
	{
		public readonly List<IHallwayContainer> hallways = new List<IHallwayContainer>();

		public override GameObject createHallway(IHallwayDefinition hallway)
		{
			hallways.Add((IHallwayContainer)hallway);
			return new GameObject("hallway");
		}
	}

	private static (IHallwayContainer hallway, IKeyContainer key)[] sides(IRoomContainer r)
	{
		return new[] { (r.getLeftHallway(), r.getLeftKeyHallway()), (r.getRightHallway(), r.getRightKeyHallway()),
			(r.getUpHallway(), r.getUpKeyHallway()), (r.getDownHallway(), r.getDownKeyHallway()) };
	}

	[Fact]
	public void EveryRoomIsReachedWithTheKeysFoundOnTheWay()
	{
		play(1, 0);
		for (int seed = 1; seed <= 40; seed++)
		{
			RoomRecorder recorder = new RoomRecorder();
			HallwayRecorder hallways = new HallwayRecorder();
			new AgentBasedAlgP().generateLevel(new LevelPRNG(seed), 2, false, recorder, hallways);
			var locks = recorder.rooms.SelectMany(sides).Where(s => s.hallway != null && s.key != null).ToLookup(s => s.hallway, s => s.key.getKeyID());
			var reached = new HashSet<IRoomContainer> { recorder.rooms.Single(r => r.getRoomObjects().Any(o => o is PlayerObject)) };
			var keys = new HashSet<int>();
			for (bool grew = true; grew;)
			{
				grew = false;
				foreach (IRoomContainer room in reached) keys.UnionWith(room.getRoomObjects().OfType<IKeyContainer>().Select(k => k.getKeyID()));
				foreach (IHallwayContainer hallway in hallways.hallways.Where(h => locks[h].All(keys.Contains)))
				{
					if (reached.Contains(hallway.getLeftRoom()) || reached.Contains(hallway.getRightRoom()))
					{
						grew |= reached.Add(hallway.getLeftRoom()) | reached.Add(hallway.getRightRoom());
					}
				}
			}
			Assert.True(reached.Count == recorder.rooms.Count, "seed " + seed + ": " + reached.Count + " of " + recorder.rooms.Count + " rooms reached");
		}
	}
}
