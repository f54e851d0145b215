/// <summary>
/// Holds the per-run connection rules shared by ConnectRoomStrategy. It counts hallway attempts for
/// the current pair and uses chance to decide whether another attempt follows or a lock is placed.
/// It also fixes once which side receives keys, and newHallwaySetting restarts the count for each
/// pair.
/// </summary>
public class ConnectionSettings : IConnectionSettings
{
    private int maxNumberOfConnections;
    private int minNumberOfConnections;
    private int actualNumberOfConnections;
    private ILevelPRNG rnd;
    private int numberOfKeys;
    private float connectionChance, placeLockChance;
    private bool playerLeftSide;

    public ConnectionSettings(int minNumberOfConnections, int maxNumberOfConnections, ILevelPRNG rnd
        ,float connectionChance, float placeLockChance)
    {
        this.maxNumberOfConnections = maxNumberOfConnections;
        this.rnd = rnd;
        this.connectionChance = connectionChance;
        this.minNumberOfConnections = minNumberOfConnections;
        this.placeLockChance = placeLockChance;
        actualNumberOfConnections = 0;
        playerLeftSide = rnd.getRandomInt(1) > 0;

    }

    public bool getNextHallway()
    {
        actualNumberOfConnections++;
        // Counts the attempt just made first: with a maximum of 3, the third call returns false,
        // so a pair gets at most three attempts, and fewer if a chance roll fails.
        return maxNumberOfConnections > actualNumberOfConnections && connectionChance > rnd.getRandom(1f);
    }

    public bool isPossibleConnectByZHallway()
    {
        return minNumberOfConnections > actualNumberOfConnections;
    }

    public bool placeLeft()
    {
        return rnd.getRandom(1f) < 0.5f;
    }

    public bool isPlayerLeftSide()
    {
        return playerLeftSide;
    }

    public void newHallwaySetting()
    {
        actualNumberOfConnections = 0;
    }

    public bool canPlaceLock(out int keyID)
    {
        float randomNumber;
        if ((randomNumber = rnd.getRandom(1f)) < placeLockChance)
        {
            DebugInfo.warning("placeLockChance: " + placeLockChance + ",randomNumber: " + randomNumber);
            // Key IDs start at 1 and rise by one per lock, so each lock of this instance gets its
            // own ID; -1 marks no lock.
            numberOfKeys++;
            keyID = numberOfKeys;
            return true;
        }
        keyID = -1;
        return false;
    }
}
