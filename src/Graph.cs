/*
 * Holds a directed activity graph as its entry vertices, its exit vertices and a working list of
 * vertices still to be expanded, plus an activity count kept separately. The edges live on the
 * vertices themselves. connectStart and connectEnd splice this graph between outside vertices:
 * they add each edge on both endpoints, pair vertices by index and spread any surplus at random
 * through the supplied generator. Expansion code adds and removes unterminal entries as vertices
 * are rewritten, and setUnterminalActivitiesEmpty closes that list out. The two print methods only
 * write debug dumps, one over directed-out edges and one over the four orthogonal out links.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
public class Graph : IGraph
{
    /// <summary>
    /// Vertices that connectStart links to incoming vertices; printOrthogonal starts its walk from
    /// the first of them.
    /// </summary>
    private List<IActivityVertex> startActivities;
    /// <summary>
    /// Vertices that connectEnd links to outgoing vertices.
    /// </summary>
    private List<IActivityVertex> endActivities;
    /// <summary>
    /// Stays null after the two-list constructor until addUnterminalActivity or
    /// addUnterminalActivities creates it.
    /// </summary>
    private List<IActivityVertex> unterminalActivities;
    /// <summary>
    /// A plain counter changed only by the set and add methods; it is not recomputed from the
    /// vertex lists.
    /// </summary>
    private int numberOfActivities;

    public Graph(
        List<IActivityVertex> startActivities,
         List<IActivityVertex> endActivities,
         List<IActivityVertex> unterminalActivities
    )
    {
        this.unterminalActivities = unterminalActivities;
        this.startActivities = startActivities;
        this.endActivities = endActivities;
    }
   /// <summary>
   /// Leaves the unterminal list null; the add methods create it on first use.
   /// </summary>
   public Graph(
        List<IActivityVertex> startActivities,
         List<IActivityVertex> endActivities
    )
    {
        this.startActivities = startActivities;
        this.endActivities = endActivities;
    }

    public void addUnterminalActivity(IActivityVertex unterminalActivity)
    {
        if (this.unterminalActivities == null)
       {
           this.unterminalActivities = new List<IActivityVertex>();
       }
       this.unterminalActivities.Add(unterminalActivity);
    }

    public List<IActivityVertex> getUnterminalActivities()
    {
        return this.unterminalActivities;
    }

    public void addUnterminalActivities(List<IActivityVertex> unterminalActivities)
    {
         if (this.unterminalActivities == null)
       {
           this.unterminalActivities = new List<IActivityVertex>();
       }
       // Appends in the given order and keeps duplicates, since List.AddRange does not check
       // membership.
       this.unterminalActivities.AddRange(unterminalActivities);
    }

    public void removeUnterminalActivities(List<IActivityVertex> unterminalActivities)
    {
        // List.Remove drops only the first equal entry per call, so a vertex stored twice must
        // appear twice in the argument to disappear.
        for (int i = 0; i < unterminalActivities.Count; i++)
        {
            this.unterminalActivities.Remove(unterminalActivities[i]);
        }
    }

      public void print()
    {
        // Building the dump walks the whole graph, so it is skipped outright unless debug output
        // is on.
        if (!DebugInfo.isDebug())
            return;
        DebugInfo.normal("***************************");
        string graphOut = string.Empty;

        Queue<IActivityVertex> activityQueue = new Queue<IActivityVertex>();
        // Kept in lockstep with activityQueue: every enqueue and dequeue happens on both, so each
        // vertex stays paired with its own index.
        Queue<int> indexInQueue = new Queue<int>();

        for (int i = 0; i < this.startActivities.Count; i++)
        {
            activityQueue.Enqueue(this.startActivities[i]);
            indexInQueue.Enqueue(i);
        }

        IActivityVertex actualActivity;
        List<IActivityVertex> actualDirectedOut;

        List<IActivityVertex> visitedList = new List<IActivityVertex>();

        

        while (activityQueue.Count > 0)
        {
            actualActivity = activityQueue.Dequeue();
            int index = indexInQueue.Dequeue();

            // A vertex reachable from two parents is enqueued twice; the visited check prints it
            // once, at its first dequeue in breadth-first order.
            if (visitedList.Contains(actualActivity))
                continue;

            visitedList.Add(actualActivity);

            // The index is the position within the parent's out list, not a global counter; it is
            // dequeued with its vertex, so a skipped vertex takes its index along.
            graphOut += actualActivity.getFullID() + ", i:" + index
                            + ",DirectedOut: " + actualActivity.getActivityDirectedOut().Count
                            + ",DirectedIn: " + actualActivity.getActivityDirectedIn().Count
                            + ",descendant: " + (actualActivity.getDescendant() != null ? actualActivity.getDescendant().getFullID() : string.Empty)
                            + ",predecessor: " + (actualActivity.getPredecessor() != null ? actualActivity.getPredecessor().getFullID() : string.Empty);

            actualDirectedOut = actualActivity.getActivityDirectedOut();
            for (int j = 0; j < actualDirectedOut.Count; j++)
            {
                graphOut += ", actualDirectedOut[" + j + "]: " + actualDirectedOut[j].getFullID();
                activityQueue.Enqueue(actualDirectedOut[j]);
                indexInQueue.Enqueue(j);
            }
            graphOut += " \n";
        }

        DebugInfo.normal(graphOut);
        DebugInfo.normal("***************************");
    }

    public void removeUnterminalActivity(IActivityVertex unterminalActivity)
    {
        this.unterminalActivities.Remove(unterminalActivity);
    }

    public List<IActivityVertex> getStartActivities()
    {

        return this.startActivities;

    }

    public void addStartActivities(List<IActivityVertex> startActivities)
    {

        this.startActivities.AddRange(startActivities);

    }

    public void removeStartActivity(IActivityVertex startActivity)
    {
        this.startActivities.Remove(startActivity);
    }

    public List<IActivityVertex> getEndActivities()
    {

        return this.endActivities;

    }

  

    public void connectStart(List<IActivityVertex> activitiesDirectedIn, ILevelPRNG rnd)
    {
        if (activitiesDirectedIn == null || activitiesDirectedIn.Count < 0)
        {
            DebugInfo.error("connectStart nothing to connect!");
            return;
        }

        // Index pairing covers the shorter list. Example: 3 start vertices and 1 incoming vertex
        // give size 1, so start[0] gets in[0] here, and start[1] and start[2] go through the
        // random loop below.
        int size = this.startActivities.Count <= activitiesDirectedIn.Count ? this.startActivities.Count : activitiesDirectedIn.Count
         , rndActivity;

        for (int i = 0; i < size; i++)
        {
            // Each edge is recorded on both endpoints, in the start vertex's in-list and the
            // predecessor's out-list, so traversals from either side see it.
            this.startActivities[i].addActivityDirectedIn(activitiesDirectedIn[i]);
            activitiesDirectedIn[i].addActivityDirectedOut(this.startActivities[i]);
        }
        // With no incoming vertices the pairing loop did nothing, and this return also keeps
        // getRandomInt from being called with -1.
        if (activitiesDirectedIn.Count == 0)
        {
            return;
        }
        if (this.startActivities.Count > activitiesDirectedIn.Count)
        {
            for (int i=size; i< this.startActivities.Count; i++)
            {
                // Each surplus start vertex draws one incoming vertex via getRandomInt(Count - 1),
                // so several may share the same predecessor.
                rndActivity = rnd.getRandomInt(activitiesDirectedIn.Count - 1);
                this.startActivities[i].addActivityDirectedIn(activitiesDirectedIn[rndActivity]);
                activitiesDirectedIn[rndActivity].addActivityDirectedOut(this.startActivities[i]);
            }
        }
        else if(this.startActivities.Count != activitiesDirectedIn.Count)
        {
            for (int i = size; i < activitiesDirectedIn.Count; i++)
            {
                // Mirror case: each surplus incoming vertex connects to a randomly drawn start
                // vertex.
                rndActivity = rnd.getRandomInt(this.startActivities.Count - 1);
                activitiesDirectedIn[i].addActivityDirectedOut(this.startActivities[rndActivity]);
                this.startActivities[rndActivity].addActivityDirectedIn(activitiesDirectedIn[i]);
            }
        }
    }

    /// <summary>
    /// Mirror of connectStart on the exit side: end vertices gain out-edges to the given vertices,
    /// with the same index pairing, early return on an empty list and random spreading of the
    /// surplus.
    /// </summary>
    public void connectEnd(List<IActivityVertex> activitiesDirectedOut, ILevelPRNG rnd)
    {
        if (activitiesDirectedOut == null || activitiesDirectedOut.Count < 0)
        {
            DebugInfo.error("connectEnd nothing to connect!");
            return;
        }

        int size = this.endActivities.Count <= activitiesDirectedOut.Count ? this.endActivities.Count : activitiesDirectedOut.Count
         , rndActivity;

        for (int i = 0; i < size; i++)
        {
            this.endActivities[i].addActivityDirectedOut(activitiesDirectedOut[i]);
            activitiesDirectedOut[i].addActivityDirectedIn(this.endActivities[i]);
        }
        if (activitiesDirectedOut.Count == 0)
        {
            return;
        }
        if (this.endActivities.Count > activitiesDirectedOut.Count)
        {
            for (int i = size; i < this.endActivities.Count; i++)
            {
                rndActivity = rnd.getRandomInt(activitiesDirectedOut.Count - 1);
                this.endActivities[i].addActivityDirectedOut(activitiesDirectedOut[rndActivity]);
                activitiesDirectedOut[rndActivity].addActivityDirectedIn(this.endActivities[i]);
            }
        }
        else if(this.endActivities.Count != activitiesDirectedOut.Count)
        {
            for (int i = size; i < activitiesDirectedOut.Count; i++)
            {
                rndActivity = rnd.getRandomInt(this.endActivities.Count - 1);
                activitiesDirectedOut[i].addActivityDirectedIn(this.endActivities[rndActivity]);
                this.endActivities[rndActivity].addActivityDirectedOut(activitiesDirectedOut[i]);
            }
        }
    }

    public void setNumberOfActivities(int numberOfActivities)
    {
        this.numberOfActivities = numberOfActivities;	
    }

    public int getNumberOfActivities()
    {
        return numberOfActivities;
    }

    public void addNumberOfActivities(int numberOfActivities)
    {
        this.numberOfActivities += numberOfActivities;
    }

    public void setUnterminalActivitiesEmpty()
    {
        for(int i = 0; i < unterminalActivities.Count; i++)
        {
            // Lowercasing the ID is the same step transformActivity applies to a vertex it drops
            // from the unterminal list; here every remaining entry gets it before the list is
            // replaced.
            unterminalActivities[i].setID(char.ToLower(unterminalActivities[i].getID()));
        }
        // A fresh list is assigned, so a list obtained earlier from getUnterminalActivities keeps
        // its old entries.
        this.unterminalActivities = new List<IActivityVertex>();
    }

    public void printOrthogonal()
    {
        if (!DebugInfo.isDebug())
            return;

        // Needs at least one start vertex; only the first is used as the root of the walk.
        IActivityVertex startNode = this.startActivities[0];
        string printed = "printOrthogonal: \n";
        Queue<IActivityVertex> q = new Queue<IActivityVertex>();
        q.Enqueue(startNode);
        IActivityVertex actualNode;
        // i counts dequeued nodes, so each neighbour line shows the number of the node it was
        // reached from.
        int i = 0;
        printed += "startNode: " + startNode.getFullID() + "\n";
        while (q.Count > 0)
        {
            actualNode = q.Dequeue();
            if (actualNode.getLeftNodeDirOut() != null)
            {
                q.Enqueue(actualNode.getLeftNodeDirOut());
                printed += "left: " + actualNode.getLeftNodeDirOut().getFullID() + ", i: " + i + "\n";
            }
            if (actualNode.getRightNodeDirOut() != null)
            {
                q.Enqueue(actualNode.getRightNodeDirOut());
                printed += "right: " + actualNode.getRightNodeDirOut().getFullID() + ", i: " + i + "\n";
            }
            if (actualNode.getUpNodeDirOut() != null)
            {
                q.Enqueue(actualNode.getUpNodeDirOut());
                printed += "up: " + actualNode.getUpNodeDirOut().getFullID() + ", i: " + i + "\n";
            }
            if (actualNode.getDownNodeDirOut() != null)
            {
                q.Enqueue(actualNode.getDownNodeDirOut());
                printed += "down: " + actualNode.getDownNodeDirOut().getFullID() + ", i : " + i + "\n";
            }
            i++;
        }
        DebugInfo.normal(printed);
    }
}
