/// <summary>
/// Seeded random source of a level, so the same seed builds the same level.
/// </summary>
public interface ILevelPRNG
{
    /// <summary>
    /// Floats lie in [0, max) or [min, max).
    /// </summary>
    float getRandom(float max);
    float getRandom(float min, float max);

    /// <summary>
    /// Integers include the upper bound: getRandomInt(3) yields 0 to 3.
    /// </summary>
    int getRandomInt(int max);
    int getRandomInt(int min, int max);
}
