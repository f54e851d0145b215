/*
 * Turns an activity graph with a single start activity into a 2D array of placed vertices.
 * transformToGrid runs the steps in a fixed order. First it builds a breadth-first topological
 * order. Next it gives each vertex an ancestor stack and marks the branch vertices leading to each
 * join with that join as their descendant. Then it picks a direction for every edge, letting join
 * points enlarge the graph, builds the order again over the enlarged graph, and places the
 * vertices on a grid from its centre. The passes share state kept on the vertices themselves: lock
 * flags, stacks, descendants, predecessors, directions and positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/**
 * Class that performs orthogonal head layout on PN
 */
public class OrthLayoutAlg : IOrthLayoutAlg
{
    public enum DirectionGB { Left, Right, Up, Down }; 

    public OrthLayoutAlg() { }

    /// <summary>
    /// Returns null when there is more than one start activity. testNumber limits how many vertices
    /// after the start create2DGrid places, so a small value yields a partially filled grid. The
    /// graph is taken by ref because setDirectionsAndEmptyRooms may add vertices to it.
    /// </summary>
    public IActivityVertex[][] transformToGrid(ref IGraph graph, ILevelPRNG rnd, int testNumber) {
        if(graph.getStartActivities().Count > 1) {
            DebugInfo.error("transformToGrid - graph.getStartActivities().Count>1 !!!");
            return null;
        }
        //construct topological order of all activities in graph
        IActivityVertex[] topologicalOrder = constructTopologicalOrder(ref graph);
        graph.print();
        //add on each node stack (used to find gateways by their successors's descendant)
        addDescendantNodeInfo(topologicalOrder);
        graph.print();
        //determine positions of others nodes
        setDirectionsAndEmptyRooms(topologicalOrder, rnd, ref graph);

        //Reorder indexes after enlargin graph for empty rooms
        topologicalOrder = constructTopologicalOrder(ref graph);

        //create grid
        IActivityVertex[][] grid = create2DGrid(topologicalOrder, testNumber);
        graph.printOrthogonal();

        return grid;
    }

    /**
     * Construct topological order of nodes by descendants
     */
    private IActivityVertex[] constructTopologicalOrderByDescendants(ref IGraph graph) {
        int activitiesCount = graph.getNumberOfActivities();
        IActivityVertex[] topologicalOrder = new IActivityVertex[activitiesCount];
        IActivityVertex startActivity = graph.getStartActivities()[0];
        if(graph.getStartActivities().Count>1) {
            DebugInfo.error("ERROR - graph.getStartActivities()>1), COUNT: " + graph.getStartActivities().Count);
        }
        if(graph.getStartActivities().Count <= 0) {
            DebugInfo.error("ERROR NO START ACTIVITIES");
        }
        Queue<IActivityVertex> queue = new Queue<IActivityVertex>(); 
        queue.Enqueue(startActivity);
        IActivityVertex actualVertex;
        bool allLocked;
        int orderIndex = 0;

        List<IActivityVertex> helpList = new List<IActivityVertex>();
        while(queue.Count>0) {
            actualVertex = queue.Dequeue(); //getting first element from queue
            allLocked = true;
            List<IActivityVertex> actualDirectedIn = actualVertex.getActivityDirectedIn();
            DebugInfo.normal("activitiesDirectedIn.COUNT: " + actualDirectedIn.Count);
            if(actualDirectedIn.Count==1) {
                if(actualDirectedIn[0].getDescendant() != null && actualVertex.getDescendant() == null) {
                    helpList.Add(actualVertex);
                } else {
                    topologicalOrder[orderIndex] = actualVertex;
                    actualVertex.setLocked();
                    orderIndex++;
                    List<IActivityVertex> actualDirectedOut = actualVertex.getActivityDirectedOut();
                    for(int i=0; i<actualDirectedOut.Count; i++) {
                        queue.Enqueue(actualDirectedOut[i]);
                    }
                }
            } else {
                //check if all previous nodes are locked
                for(int i=0; i<actualDirectedIn.Count; i++) {
                    if(!actualDirectedIn[i].isLocked()) {
                        allLocked=false;
                        break;
                    }
                }
                if(allLocked && !actualVertex.isLocked()) { //all previous nodes are locked -> add other activities to queue
                    List<IActivityVertex> actualDirectedOut = actualVertex.getActivityDirectedOut();
                    for(int i=0; i<actualDirectedOut.Count; i++) {
                        queue.Enqueue(actualDirectedOut[i]);
                    }
                    topologicalOrder[orderIndex] = actualVertex;
                    actualVertex.setLocked();
                    DebugInfo.normal("actualVertex setLocked(): " + actualVertex.getFullID() + ", indexTopologicalOrder: " + orderIndex);
                    orderIndex++;
                }
            }
            // When the queue empties, the held-back vertices become the next queue and helpList
            // starts fresh, so each deferral lasts one round.
            if(queue.Count<=0) {
                for(int i=0; i<helpList.Count; i++) {
                    queue.Enqueue(helpList[i]);
                }
                helpList = new List<IActivityVertex>();
            }
        }
        return topologicalOrder;
    }

    /**
     * Get topological order of given graph
     */
    private IActivityVertex[] constructTopologicalOrder(ref IGraph graph) {
        int activitiesCount = graph.getNumberOfActivities();
        DebugInfo.normal("constructTopologicalOrder: " + activitiesCount);
        IActivityVertex[] topologicalOrder = new IActivityVertex[activitiesCount];
        IActivityVertex startActivity = graph.getStartActivities()[0];
        if(graph.getStartActivities().Count>1) {
            DebugInfo.error("ERROR - graph.getStartActivities()>1), COUNT: " + graph.getStartActivities().Count);
        }
        if(graph.getStartActivities().Count <= 0) {
            DebugInfo.error("ERROR NO START ACTIVITIES");
        }
        Queue<IActivityVertex> queue = new Queue<IActivityVertex>(); 
        queue.Enqueue(startActivity);
        IActivityVertex actualVertex;
        bool allLocked;
        int orderIndex = 0;
        while(queue.Count>0) {
            actualVertex = queue.Dequeue(); //getting first element from queue
            allLocked = true;
            List<IActivityVertex> actualDirectedIn = actualVertex.getActivityDirectedIn();
            DebugInfo.normal("activitiesDirectedIn.COUNT: " + actualDirectedIn.Count);
            //check if all previous nodes are locked
            for(int i=0; i<actualDirectedIn.Count; i++) {
                if(!actualDirectedIn[i].isLocked()) {
                    allLocked=false;
                    break;
                }
            }
            // The start vertex has no incoming edges, so the check passes for it trivially.
            // Example with edges A→B, A→C, B→D, C→D: A is ordered and queues B and C, B is ordered
            // and queues D, and C is ordered and queues D again. The first D finds B and C locked
            // and takes index 3; the second D is already locked and skipped. Every ordered vertex
            // stays locked afterwards.
            if(allLocked && !actualVertex.isLocked()) { //all previous nodes are locked -> add other activities to queue
                List<IActivityVertex> actualDirectedOut = actualVertex.getActivityDirectedOut();
                for(int i=0; i<actualDirectedOut.Count; i++) {
                    queue.Enqueue(actualDirectedOut[i]);
                }
                topologicalOrder[orderIndex] = actualVertex;
                actualVertex.setLocked();
                DebugInfo.normal("actualVertex setLocked(): " + actualVertex.getFullID() + ", indexTopologicalOrder: " + orderIndex);
                orderIndex++;
            }
        }
        return topologicalOrder;
    }

    /**
     * Add to all nodes able to types of information:
     * Stack - with nodes which are predecessors of node, each node is on stack once (solves problematic gateway - successor and descendent idPRNG)
     * Descendant - for idPRNG gateway to indicate gateway on same line (first gateway of gateways with same descendant)
     */
    private void addDescendantNodeInfo(IActivityVertex[] topologicalOrder) {
        List<IActivityVertex> actualDirectedIn;
        Stack<IActivityVertex> actualStack;
        Stack<IActivityVertex> stackForStartNode = new Stack<IActivityVertex>();
        stackForStartNode.Push(topologicalOrder[0]);
        topologicalOrder[0].setStack(stackForStartNode);
        for(int i=1; i<topologicalOrder.Length; i++) {
            actualDirectedIn = topologicalOrder[i].getActivityDirectedIn();
            if(actualDirectedIn.Count > 1) { //=joint
                Stack<IActivityVertex>[] stacks = new Stack<IActivityVertex>[actualDirectedIn.Count];
                for(int j=0; j<stacks.Length; j++) {
                    stacks[j] = actualDirectedIn[j].getStack();
                }
                Stack<IActivityVertex> retyrnStack  = getStackByDescendant(stacks, topologicalOrder[i]);
                topologicalOrder[i].setStack(retyrnStack);
            } else if(actualDirectedIn.Count != 0) {
                actualStack = actualDirectedIn[0].getStack();
                // Building a stack from a stack enumerates top to bottom and pushes, which
                // reverses it; doing it twice gives a copy in the original order. The copy leaves
                // the predecessor's stack unchanged for its other successors.
                Stack<IActivityVertex> newStack = new Stack<IActivityVertex>(new Stack<IActivityVertex>(actualStack));
                newStack.Push(topologicalOrder[i]);
                topologicalOrder[i].setStack(newStack);
            } else {
                DebugInfo.error("ERROR actualDirectedIn.Count == 0");
            }
        }
        clearStacks(topologicalOrder);
        clearLocked(topologicalOrder);
    }

    /**
     * Find if nodes with same descendent, if yes, mark them as in the same column - first gateway is marked
     */
    private Stack<IActivityVertex> getStackByDescendant(Stack<IActivityVertex>[] stacks, IActivityVertex descendant) {
        IActivityVertex activityInIntersect = null;
        if(stacks.Length < 2) {
            DebugInfo.error("ERROR (stacks.Length<2) - getStackByJoint");
        }
        IEnumerable<IActivityVertex> result = stacks[0].Intersect(stacks[1]); //find intersect:
        if(result.Count() != 1 && DebugInfo.isDebug()) { //maximaly 1 otherwise problem
            DebugInfo.error("ERROR (result.Count()!=1) - getStackByJoint");
            for(int i=0; i<result.Count(); i++) {
                DebugInfo.error("result[i]: " + result.ElementAt(i).getFullID());
            }
        }
        activityInIntersect = result.ElementAt(0);
        for(int i=0; i<stacks.Length; i++)
        {
            Stack<IActivityVertex> actualStack = stacks[i];
            // These are the incoming vertices' own stacks, not copies, so the pops change the
            // stacks stored on those vertices.
            IActivityVertex poppedActivity = stacks[i].Pop();
            while(activityInIntersect != poppedActivity)
            {
                poppedActivity.setDescendant(descendant);
                poppedActivity = stacks[i].Pop();
            }
            if(actualStack.Count<0) {
                DebugInfo.error("ERROR (actualStack.Count<0) - getStackByJoint");
            }
            actualStack.Push(poppedActivity);
        }
        // Example: stacks [S,G,A] and [S,G,B], with A and B on top, give G. A and B get descendant
        // J, both stacks become [S,G], J's predecessor is G, and J's returned stack is [S,G,J].
        // This predecessor is what setDirectionsAndEmptyRooms later hands to
        // getDirectionFromPredecessor.
        descendant.setPredecessor(activityInIntersect);
        stacks[0].Push(descendant);

        return new Stack<IActivityVertex>(new Stack<IActivityVertex>(stacks[0]));
    }

    private void clearStacks(IActivityVertex[] topologicalOrder) {
        for(int i=0; i<topologicalOrder.Length; i++) {
            topologicalOrder[i].clearStack();
        }
    }
    private void clearLocked(IActivityVertex[] topologicalOrder) {
        for(int i=0; i<topologicalOrder.Length; i++) {
            topologicalOrder[i].clearLocked();
        }
    }

    /**
     * Create head layout for graph
     */
    private void setDirectionsAndEmptyRooms(IActivityVertex[] topologicalOrder, ILevelPRNG rnd, ref IGraph graph) {
        // place start node and its children
        IActivityVertex startNode = topologicalOrder[0];
        placeStartNode(startNode, rnd);

        IActivityVertex actualNode;
        List<IActivityVertex> actualDirectedOut;
        List<IActivityVertex> actualDirectedIn;
        List<IDirectionGB.DirectionEnumGB?> directionsFromPredecessor;
        IDirectionGB actualDirection;
        List<IActivityVertex> directedOutExceptDescendant;
        List<IDirectionGB> availableDirections;


        // Vertices are visited in topological order, so each already holds the direction its
        // predecessor assigned. A join takes the direction of its first incoming vertex.
        // placeJoinPoint then gets, for each incoming vertex, the direction found back to the
        // join's predecessor. After that the remaining outgoing vertices are placed from the
        // directions still available.
        for(int indexInLevelOrder=1; indexInLevelOrder<topologicalOrder.Length; indexInLevelOrder++) { //-> first activity already placed (start node)
            actualNode = topologicalOrder[indexInLevelOrder];
            actualDirection = actualNode.getDirection();
            actualDirectedOut = actualNode.getActivityDirectedOut();
            actualDirectedIn = actualNode.getActivityDirectedIn();
            bool canUseThisDirection = true;

            directedOutExceptDescendant = new List<IActivityVertex>();

            DebugInfo.warning("actualNode: " + actualNode.getFullID() + " , actualDirection: " + actualDirection);
            if(actualDirectedIn.Count>1) {
                actualDirection = actualDirectedIn[0].getDirection();
                actualNode.setDirection(actualDirection);
                directionsFromPredecessor = new List<IDirectionGB.DirectionEnumGB?>();
                for(int i=0; i<actualDirectedIn.Count; i++) {
                    // getPredecessor here is the common ancestor set by getStackByDescendant; a
                    // null result from the search is passed on in the list as it is.
                    directionsFromPredecessor.Add(getDirectionFromPredecessor(actualDirectedIn[i], topologicalOrder[indexInLevelOrder].getPredecessor()));
                    DebugInfo.warning("actualDirectedIn: " + actualDirectedIn[i].getFullID() + " , directionsFromPredecessor[i]: " + directionsFromPredecessor[i]);
                }
                actualDirection.placeJoinPoint(actualNode, actualDirectedIn, directionsFromPredecessor, ref graph);
            }

            availableDirections = actualDirection.getAllAvailableDirections(actualNode);
            for(int i=0; i<actualDirectedOut.Count; i++) {
                // An outgoing vertex equal to this node's descendant is the join its branches meet
                // at. It is left out of the list and canUseThisDirection turns false before
                // placeNodesDirectedOut runs; a second match only logs an error.
                if(actualDirectedOut[i] == actualNode.getDescendant()) {
                    if(!canUseThisDirection) {
                        DebugInfo.error("canUseThisDirection ALREADY false!!!!!");
                    }
                    canUseThisDirection = false;
                } else {
                    directedOutExceptDescendant.Add(actualDirectedOut[i]);
                }
            }
            IDirectionGB.placeNodesDirectedOut(actualNode, directedOutExceptDescendant, canUseThisDirection, rnd, ref availableDirections, actualDirection);
            DebugInfo.warning("------------------------------------------------");
        }
    }

    /// <summary>
    /// The start vertex has no incoming direction, so each outgoing vertex gets a random direction
    /// from the full set. availableDirections is passed by ref so every pick draws on the same
    /// list, and the chosen direction is stored on the child for the main loop to read.
    /// </summary>
    private void placeStartNode(IActivityVertex startNode, ILevelPRNG rnd) {
        DebugInfo.warning("startNode: " + startNode.getFullID());
        List<IActivityVertex> actualDirectedOut = startNode.getActivityDirectedOut();
        List<IDirectionGB> availableDirections = IDirectionGB.getAllDirections();
        for(int i=0; i<actualDirectedOut.Count; i++)
        {
            IDirectionGB direction = IDirectionGB.getRandomDirectionByUsed(ref availableDirections, rnd);
            direction.placeToDirection(startNode, actualDirectedOut[i]);
            actualDirectedOut[i].setDirection(direction);
        }
        DebugInfo.warning("------------------------------------------------");
    }

    /*
     * Find and return direction from predecessor (each activity has own info about its direction)
     */
    private IDirectionGB.DirectionEnumGB? getDirectionFromPredecessor(IActivityVertex node, IActivityVertex predecessor)
    {
        // Breadth-first search backwards from node through its left, right, up and down incoming
        // neighbours until predecessor is met. The answer is the side opposite to where
        // predecessor was found, so a predecessor on the left gives Right and one below gives Up.
        // A non-null value from isDirectedOutEmptyNode on predecessor wins over the side. Sides
        // are checked left, right, up, down, so the first match in that order decides; null means
        // no match was found.
        IDirectionGB.DirectionEnumGB? directionResult = null;
        Queue<IActivityVertex> queue = new Queue<IActivityVertex>();
        queue.Enqueue(node); //start from start node
        IActivityVertex actualNode, left, right, up, down;
        IDirectionGB.DirectionEnumGB? directionFromGateway = predecessor.isDirectedOutEmptyNode();
        while(queue.Count>0){
            actualNode = queue.Dequeue();
            left = actualNode.getLeftNodeDirIn();
            right = actualNode.getRightNodeDirIn();
            up = actualNode.getUpNodeDirIn();
            down = actualNode.getDownNodeDirIn();
            if(left!=null){
                // A neighbour with ID "e00" for which
                // isDirectedInPredecessorOrthogonal(predecessor) holds ends the search at once
                // with the side's direction, before the neighbour itself is compared with
                // predecessor.
                if(left.getFullID()=="e00" && left.isDirectedInPredecessorOrthogonal(predecessor)) {
                    return IDirectionGB.DirectionEnumGB.Right;
                }
                if(left==predecessor )
                {
                    if(directionFromGateway != null) {
                        return directionFromGateway;
                    }
                    return IDirectionGB.DirectionEnumGB.Right;
                }
                else
                    queue.Enqueue(left);
            }
            if(right!=null){
                if(right.getFullID()=="e00" && right.isDirectedInPredecessorOrthogonal(predecessor)) {
                    return IDirectionGB.DirectionEnumGB.Left;
                }
                if(right==predecessor )
                {
                    if(directionFromGateway != null) {
                        return directionFromGateway;
                    }
                    return IDirectionGB.DirectionEnumGB.Left;
                }
                else
                    queue.Enqueue(right);
            }
            if(up!=null){
                if(up.getFullID()=="e00" && up.isDirectedInPredecessorOrthogonal(predecessor)) {
                    return IDirectionGB.DirectionEnumGB.Down;
                }
                if(up==predecessor )
                {
                    if(directionFromGateway != null) {
                        return directionFromGateway;
                    }
                    return IDirectionGB.DirectionEnumGB.Down;
                }
                else
                    queue.Enqueue(up);
            }
            if(down!=null){
                // On the down side only, this early case also lets directionFromGateway override
                // the side's direction.
                if(down.getFullID()=="e00" && down.isDirectedInPredecessorOrthogonal(predecessor)) {
                    if(directionFromGateway != null) {
                        return directionFromGateway;
                    }
                    return IDirectionGB.DirectionEnumGB.Up;
                }
                if(down==predecessor )
                {
                    if(directionFromGateway != null) {
                        return directionFromGateway;
                    }
                    return IDirectionGB.DirectionEnumGB.Up;
                }
                else
                    queue.Enqueue(down);
            }
        }
        return directionResult;
    }

    /**
    * Create 2D grid (position of nodes) from given topological order
    */
    public IActivityVertex[][] create2DGrid(IActivityVertex[] topologicalOrder, int testNumber)
    {
        int maxSize = 100; // -> max possible value is 100 !!!! and so middle is [50, 50]
        int maxI = 100;
        // Relies on topological order: every single-input vertex is placed one step from its
        // already placed predecessor, in the direction that predecessor holds for it, and a join
        // is placed through the direction of its first incoming vertex.
        IGrid2D grid = new Grid2D(maxSize, maxI);
        grid.place(50, 50, topologicalOrder[0]); //place start node on [50,50]
        List<IActivityVertex> directedIn;
        IActivityVertex actActivity;
        IDirectionGB actDirectionGateway;
        int actX, actY;

        // testNumber caps the placements after the start: with testNumber 3, the start and the
        // next three vertices are placed and the partial grid is returned; with 0, only the start
        // is placed.
        int countOfTest = 0;
        //for each activity in topological order
        for(int indexInLevelOrder=1; indexInLevelOrder<topologicalOrder.Length; indexInLevelOrder++) { //-> first activity already placed (start node)
            if(countOfTest >= testNumber) {
                return grid.getArray();
            }
            countOfTest++;
            actActivity = topologicalOrder[indexInLevelOrder];
            directedIn = actActivity.getActivityDirectedIn();
            if(directedIn.Count>1) //-> joint
            {
                IDirectionGB jointDirection = directedIn[0].getDirection();
                for(int i=0; i<directedIn.Count; i++) {
                    // Only logs each incoming vertex's placement state and position.
                    DebugInfo.error("(directedIn[j].isPlaced()): " + directedIn[i].isPlaced() + " , [" + directedIn[i].getXPosition() + "," + directedIn[i].getYPosition() + "]");
                }
                jointDirection.placeFinalJoinPoint(actActivity, ref grid);
            }
            else
            {
                if(directedIn.Count<=0) {
                    DebugInfo.error("ERROR directedIn.Count<=0 !!!");
                }
                actDirectionGateway = directedIn[0].getDirectionOrthogonalOut(actActivity);
                actX = (int)directedIn[0].getXPosition();
                actY = (int)directedIn[0].getYPosition();
                DebugInfo.normal("directionShift: " + actDirectionGateway);
                Vector2Int shiftedPosition = actDirectionGateway.getShiftPosition(actX, actY);
                // If the target cell is taken, createSpace makes room around that position and the
                // vertex is then placed on the same cell.
                if(grid.isEmpty(shiftedPosition.getX(), shiftedPosition.getY())) {
                    grid.place(shiftedPosition.getX(), shiftedPosition.getY(), actActivity);
                } else {
                    IDirectionGB.createSpace(actActivity, actDirectionGateway, shiftedPosition, ref grid, true);
                    grid.place(shiftedPosition.getX(), shiftedPosition.getY(), actActivity);
                }
            }
        }
        return grid.getArray();
    }
}
