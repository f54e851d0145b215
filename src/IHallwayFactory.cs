using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the scene object of one hallway; decorators wrap another factory and add to its hallway.
/// </summary>
public abstract class IHallwayFactory {
	/// <summary>
	/// Wall definitions of the hallway built last; shared so a decorator can read them after the
	/// wrapped factory returns.
	/// </summary>
	protected static List<IWallDefinition> lastHallwayWalls;

	public abstract GameObject createHallway (IHallwayDefinition hallway);

	public static List<IWallDefinition> getLastHallwayWalls () {
		return lastHallwayWalls;
	}
}
