/*
 * Rewrites the graph so that no activity has more than four edges in total, inserting new empty
 * activities that take over pairs of edges. A depth-first walk starts from each start activity and
 * follows outgoing edges, reducing every activity before its successors. An activity reachable by
 * several paths is visited each time, and later visits find nothing more to reduce. The graph
 * given to the public method is kept in a field so each inserted activity can be added to its
 * activity count.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

/**
 * Transform PN to form without crosses
 * This class represent this transformation
 * */
public class OrthogonalityConstructer : IOrthogonalityConstructor
{
    /// <summary>
    /// Set by the public transformGraphToOrthogonal; reduceLeft and reduceRight use it, so they
    /// work only after that call.
    /// </summary>
    private IGraph graph;

    public OrthogonalityConstructer() { }

    public void transformGraphToOrthogonal(ref IGraph graph)
    {
        this.graph = graph;
        List<IActivityVertex> startActivities = graph.getStartActivities(); //found all start activities
        transformGraphToOrthogonal(startActivities);
        graph.print();
    }

    private void transformGraphToOrthogonal(List<IActivityVertex> activities)
    {
        for(int i = 0; i<activities.Count; i++)
        {
            transformGraphToOrthogonal(activities[i]);
        }
    }

    private void transformGraphToOrthogonal(IActivityVertex activity)
    {
        reduceIfNeeded(activity);
        // A copy, as reducing a next activity's in edges rewrites this activity's out list.
        List<IActivityVertex> nextActivities = new List<IActivityVertex>(activity.getActivityDirectedOut());
        foreach (var nextActivity in nextActivities)
        {
            transformGraphToOrthogonal(nextActivity);
        }
    }

    /// <summary>
    /// Picks a side until in+out is at most four. More than three incoming, or more incoming than
    /// outgoing, reduces the incoming side; otherwise the outgoing side. Example with 4 in and 4
    /// out: left gives (3,4), right gives (3,3), right gives (3,2), left gives (2,2). These choices
    /// always leave at least three edges on the chosen side, as the reduce methods require.
    /// </summary>
    private void reduceIfNeeded(IActivityVertex activity)
    {
        // reduceLeft and reduceRight each take one edge off the activity, so the loop ends.
        while(isNeedToReduce(activity))
        {
            if(isNeedToReduceLeft(activity))
            {
                reduceLeft(activity);
            } else if(activity.getActivityDirectedIn().Count > activity.getActivityDirectedOut().Count) {
                reduceLeft(activity);
            } else
            {
                reduceRight(activity);
            }
        }
    }

    private bool isPossibleToReduceLeft(ref IActivityVertex activity)
    {
        return activity.getActivityDirectedIn().Count > 1;
    }

    private bool isPossibleToReduceRight(ref IActivityVertex activity)
    {
        return activity.getActivityDirectedOut().Count > 1;
    }

    /// <summary>
    /// Replaces the first two incoming edges with one: a new empty activity takes both and leads
    /// into this activity, so the incoming count falls by one. Removing an incoming vertex moves
    /// the next one to index 0, which is why [0] is read in both rounds.
    /// </summary>
    private void reduceLeft(IActivityVertex activityToReduceLeft)
    {
        // if directedIn.Count>1 -> joint
        if(activityToReduceLeft.getActivityDirectedIn().Count < 3)
        {
            DebugInfo.error("activityToReduceLeft has on left side less edges than 3");
            return;
        }
        // The first two incoming activities are joined in a new empty activity that leads in.
        IActivityVertex joint = ActivityFactory.getInstance().createActivityVertex('e', 0, 0);
        for(int i = 0; i < 2; i++)
        {
            IActivityVertex from = activityToReduceLeft.getActivityDirectedIn()[0];
            from.setOverActivityDirectedOut(joint, activityToReduceLeft);
            joint.addActivityDirectedIn(from);
            activityToReduceLeft.removeActivityDirectedIn(from);
        }
        joint.addActivityDirectedOut(activityToReduceLeft);
        activityToReduceLeft.addActivityDirectedIn(joint);
        // Keeps the activity count in step with the new vertex; that count sizes the topological
        // order array in OrthLayoutAlg.
        graph.addNumberOfActivities(1);
    }

    /// <summary>
    /// Mirror of reduceLeft on the outgoing side: the first two outgoing activities are reached
    /// through a new empty activity, dropping the outgoing count by one.
    /// </summary>
    private void reduceRight(IActivityVertex activityToReduceRight)
    {
        // if directedOut.Count>1 -> diverging
        if(activityToReduceRight.getActivityDirectedOut().Count < 3)
        {
            DebugInfo.error("activityToReduceLeft has on right side less edges than 3");
            return;
        }
        // The first two outgoing activities are reached through a new empty activity that diverges.
        IActivityVertex diverging = ActivityFactory.getInstance().createActivityVertex('e', 0, 0);
        for(int i = 0; i < 2; i++)
        {
            IActivityVertex to = activityToReduceRight.getActivityDirectedOut()[0];
            to.setOverActivityDirectedIn(diverging, activityToReduceRight);
            diverging.addActivityDirectedOut(to);
            activityToReduceRight.removeActivityDirectedOut(to);
        }
        diverging.addActivityDirectedIn(activityToReduceRight);
        activityToReduceRight.addActivityDirectedOut(diverging);
        graph.addNumberOfActivities(1);
    }

    private List<IActivityVertex> getGroupWithClosestCommonPredecessorLeft(IActivityVertex activityToReduceLeft)
    {
        return null;
    }

    /// <summary>
    /// Walks both lists at once as in a merge, advancing the index whose current value is larger.
    /// It returns the first value found in both, which is the largest shared one when both lists
    /// are in descending order. Example: [5,3,1] and [4,3] go 5&gt;4, then 3&lt;4, then 3=3, and
    /// return 3.
    /// </summary>
    private int bestParentForTwo(List<int> layersFirst, List<int> layersSecond)
    {
        int countOfSameLayers = layersFirst.Count;
        if(countOfSameLayers < layersSecond.Count)
        {
            countOfSameLayers = layersSecond.Count;
        }

        int indexFirst = 0, indexSecond = 0;
        while(true) {
            if(layersFirst[indexFirst] < layersSecond[indexSecond])
            {
                indexSecond++;
            } else if(layersFirst[indexFirst] > layersSecond[indexSecond])
            {
                indexFirst++;
            } else
            {
                return layersFirst[indexFirst];
            }
        }
    }
    
  

    private bool isNeedToReduceLeft(IActivityVertex activity)
    {
        return activity.getActivityDirectedIn().Count  > 3;
    }

    private bool isNeedToReduceRight(IActivityVertex activity)
    {
        return activity.getActivityDirectedOut().Count > 3;
    }

    
    /// <summary>
    /// reduceIfNeeded loops on this total, so an activity ends with at most four edges in all.
    /// </summary>
    private bool isNeedToReduce(IActivityVertex activity)
    {
        return activity.getActivityDirectedIn().Count + activity.getActivityDirectedOut().Count > 4;
    }

}
