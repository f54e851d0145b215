/// <summary>
/// The agent's choices: how many ways to try and the chances of keys, locks, gold, loops and
/// jumps to rooms already built.
/// </summary>
public interface IIntelligence {

    int getNumberOfPossibleHallwaysFromHallway();

    /// <summary>
    /// Whether a loop whose path back holds this many locks is allowed.
    /// </summary>
    bool testConnectToOtherRoom(int numberOfLockInCycle);

    bool canConnectToOtherRoom();

    bool canMoveExistingRoom();

    bool canPlaceDoor();

    bool canPlaceKey();

    bool canPlaceHeapOfGold();

    int getNumberOfGold();
}
