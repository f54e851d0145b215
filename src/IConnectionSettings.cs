/// <summary>
/// Per-level rules for joining sibling nodes: how many hallways a pair gets, which locks are
/// placed and on whose side the player starts.
/// </summary>
public interface IConnectionSettings
{
    /// <summary>
    /// Counts the connection just made and tells whether one more should be tried for this pair.
    /// </summary>
    bool getNextHallway();

    /// <summary>
    /// Z-hallways are only allowed while the pair has fewer than the minimum connections.
    /// </summary>
    bool isPossibleConnectByZHallway();

    /// <summary>
    /// Which child a key descends into when both exist.
    /// </summary>
    bool placeLeft();
    bool isPlayerLeftSide();

    /// <summary>
    /// Starts the connection count of a new sibling pair.
    /// </summary>
    void newHallwaySetting();

    /// <summary>
    /// On true keyID is a new key ID for the lock; otherwise it is -1.
    /// </summary>
    bool canPlaceLock(out int keyID);
}
