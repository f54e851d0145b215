/// <summary>
/// A level generation method; the play scene's start picks one and lets it build the level with
/// the factories it passes in.
/// </summary>
public interface IPCGAlgorithm
{
    /// <summary>
    /// Difficulty is 0 easy, 1 medium or 2 hard; isDesign leaves out the player and what only play
    /// needs.
    /// </summary>
    void generateLevel(ILevelPRNG rnd, int difficulty, bool isDesign, IRoomFactory rf, IHallwayFactory hf);
}
