using System.Collections.Generic;

/**
 * Represent method how to pick activity which will be split in graph
 * */
public class PickUnterminalStrategy : IPickUnterminalStrategy
{
    private ILevelPRNG rnd; //pseudo random generator
    public PickUnterminalStrategy(ILevelPRNG rnd)
    {
        this.rnd = rnd;
    }

    public IActivityVertex getUnterminalActivity(IGraph graph)
    {
        List<IActivityVertex> unterminalActivities = graph.getUnterminalActivities(); //all unterminalActivities
        // getRandomInt is passed Count - 1, the highest valid index. It returns null when there
        // are no unterminal activities.
        return unterminalActivities != null && unterminalActivities.Count > 0 ? unterminalActivities[rnd.getRandomInt(unterminalActivities.Count - 1)] : null;
    }
}
