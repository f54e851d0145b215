/// <summary>
/// Splits the level's root node into a tree of smaller nodes whose leaves become rooms.
/// </summary>
public interface IDividePatitioningStrategy
{
    ISpacePartitioningTree divideNode(ISpacePartitioningNode node, ILevelPRNG rnd);
}
