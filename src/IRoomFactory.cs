using UnityEngine;

/// <summary>
/// Builds the scene object of one room; decorators wrap another factory and add to its room.
/// </summary>
public abstract class IRoomFactory {
	public abstract GameObject createRoom (IRoomDefinition room);
}
