using System.Collections.Generic;

/// <summary>
/// The level graph (or a rule's graph) as its start, end and unterminal vertices and its vertex
/// count.
/// </summary>
public interface IGraph
{
    List<IActivityVertex> getStartActivities();
    void addStartActivities(List<IActivityVertex> startActivities);
    void removeStartActivity(IActivityVertex startActivity);

    List<IActivityVertex> getUnterminalActivities();
    void addUnterminalActivity(IActivityVertex unterminalActivity);
    void addUnterminalActivities(List<IActivityVertex> unterminalActivities);
    void removeUnterminalActivity(IActivityVertex unterminalActivity);

    /// <summary>
    /// Links the given vertices into this graph's start (or from its end) vertices.
    /// </summary>
    void connectStart(List<IActivityVertex> activitiesDirectedIn, ILevelPRNG rnd);
    void connectEnd(List<IActivityVertex> activitiesDirectedOut, ILevelPRNG rnd);

    /// <summary>
    /// The layout sizes its arrays from this count, so it must match the vertices reachable from
    /// the start.
    /// </summary>
    void setNumberOfActivities(int numberOfActivities);
    int getNumberOfActivities();
    void addNumberOfActivities(int numberOfActivities);

    void print();
    void printOrthogonal();
}
