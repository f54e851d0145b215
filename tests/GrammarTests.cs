// The grammar-based generator's rewriting and layout steps, on small graphs built by hand.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Deriving from Level means each test runs after the Play constructor has loaded scene 0 with a
/// fresh settings folder.
/// </summary>
public class GrammarTests : Level
{
	/// <summary>
	/// Vertices are told apart by reference in the asserts, so several can share an id such as 'r'.
	/// </summary>
	private static IActivityVertex vertex(char id)
	{
		return ActivityFactory.getInstance().createActivityVertex(id, 1, 0);
	}

	/// <summary>
	/// Sets both ends of the edge; the asserts read in-lists and out-lists separately, so each must
	/// match the other.
	/// </summary>
	private static void link(IActivityVertex from, IActivityVertex to)
	{
		from.addActivityDirectedOut(to);
		to.addActivityDirectedIn(from);
	}

	/// <summary>Rewrites any activity with no in and one out edge into x followed by y.</summary>
	private class StartRule : IGrammar
	{
		/// <summary>
		/// Loading does nothing; the only rule is built in code.
		/// </summary>
		public void loadGrammar(string file) { }

		public IRules getTransformation(IActivityVertex activityVertex)
		{
			// With one rule in the set, the seed cannot change which rule is applied.
			IRules rules = new Rules();
			rules.addRule(new Rule("xy", 2, new[] { new Vector2Int(0, 1) }, new[] { new Vector2Int(0, 1) }));
			return rules;
		}
	}

	[Fact]
	public void ARewrittenStartActivityKeepsItsOutNeighbours()
	{
		IActivityVertex start = vertex('A'), next = vertex('b');
		link(start, next);
		// start is the graph's only start activity, and the second list is empty.
		IGraph graph = new Graph(new List<IActivityVertex> { start }, new List<IActivityVertex>());
		// The count 2 covers start and next, so replacing start with the two activities x and y
		// should leave 3, as checked below.
		graph.setNumberOfActivities(2);
		graph.addUnterminalActivity(start);
		new ActivityTransformStrategy(new LevelPRNG(1), new StartRule()).transformActivity(graph, start);
		// After the rewrite the graph's first start activity leads out to y, and next's only
		// in-edge must come from that same y.
		IActivityVertex end = graph.getStartActivities()[0].getActivityDirectedOut()[0];
		Assert.Equal('y', end.getID());
		Assert.Equal(new[] { end }, next.getActivityDirectedIn());
		Assert.Equal(3, graph.getNumberOfActivities());
	}

	[Fact]
	public void ActivitiesWithMoreThanFourEdgesAreReduced()
	{
		// s leads to c and j; c leads to four activities that all lead to j: c has 5 edges, j has 5.
		IActivityVertex start = vertex('s'), centre = vertex('c'), join = vertex('j');
		link(start, centre);
		link(start, join);
		for (int i = 0; i < 4; i++)
		{
			IActivityVertex next = vertex('n');
			link(centre, next);
			link(next, join);
		}
		IGraph graph = new Graph(new List<IActivityVertex> { start }, new List<IActivityVertex>());
		graph.setNumberOfActivities(7);
		// Runs in a task with a ten-second limit so that a loop which never ends fails the test
		// instead of stalling the run; Wait returns false on timeout.
		Assert.True(Task.Run(() => new OrthogonalityConstructer().transformGraphToOrthogonal(ref graph)).Wait(TimeSpan.FromSeconds(10)), "hangs");
		// c begins with 5 edges and must end with 4, and j must end with 4 in-edges; the activity
		// count goes from 7 to 9.
		Assert.Equal(4, centre.getActivityDirectedIn().Count + centre.getActivityDirectedOut().Count);
		Assert.Equal(4, join.getActivityDirectedIn().Count);
		Assert.Equal(9, graph.getNumberOfActivities());
	}

	[Fact]
	public void AJoinPointWithOnlyASidePredecessorIsPlacedBesideIt()
	{
		// The join point's direction, and the direction from its one predecessor to it.
		IDirectionGB[][] cases = {
			new[] { DownDirectionGB.getInstance(), RightDirectionGB.getInstance() },
			new[] { DownDirectionGB.getInstance(), LeftDirectionGB.getInstance() },
			new[] { UpDirectionGB.getInstance(), RightDirectionGB.getInstance() },
			new[] { LeftDirectionGB.getInstance(), DownDirectionGB.getInstance() },
			new[] { RightDirectionGB.getInstance(), UpDirectionGB.getInstance() },
		};
		// For each case, back sits at (50, 50) and side one step from it in the join point's
		// direction.
		foreach (IDirectionGB[] c in cases)
		{
			IGrid2D grid = new Grid2D(100, 100);
			IActivityVertex back = vertex('r'), side = vertex('e'), join = vertex('r');
			Vector2Int at = c[0].getShiftPosition(50, 50);
			grid.place(50, 50, back);
			grid.place(at.getX(), at.getY(), side);
			// These calls link the vertices in the given directions; join is never placed on the
			// grid here, which is left to placeFinalJoinPoint.
			c[0].placeToDirection(back, side);
			c[1].placeToDirection(side, join);
			c[0].placeFinalJoinPoint(join, ref grid);
			Vector2Int moved = c[0].getShiftPosition(at.getX(), at.getY());
			Vector2Int joined = c[1].getShiftPosition(moved.getX(), moved.getY());
			// Side must now sit one step further in the join point's direction, and join one step
			// from there in the predecessor's direction. For example, Down then Right: side moves
			// to the Down shift of its old cell, and join sits one Right shift beyond that.
			Assert.Same(side, grid.getPosition(moved.getX(), moved.getY()));
			Assert.Same(join, grid.getPosition(joined.getX(), joined.getY()));
		}
	}

	[Fact]
	public void ThreeDescendantsLeaveTheDirectionTheyUseToOthers()
	{
		// For every direction, the vertex reached from node in that direction must be next[0].
		foreach (IDirectionGB direction in IDirectionGB.getAllDirections())
		{
			IActivityVertex node = vertex('r'), descendant = vertex('r');
			List<IActivityVertex> next = new List<IActivityVertex>();
			for (int i = 0; i < 5; i++)
			{
				next.Add(vertex('r'));
				// Only next[0] to next[2] share the descendant; next[3] and next[4] have none.
				if (i < 3) next[i].setDescendant(descendant);
			}
			// free starts as every direction the direction object lists as open around node, and
			// placeNodesDirectedOut receives it by ref.
			List<IDirectionGB> free = direction.getAllAvailableDirections(node);
			IDirectionGB.placeNodesDirectedOut(node, next, true, new LevelPRNG(1), ref free, direction);
			Assert.Same(next[0], direction.getHallwayByDirection(node).getEndNode());
		}
	}

	[Fact]
	public void TwoDescendantsFitWhenOnlyTheirDirectionIsFree()
	{
		foreach (IDirectionGB direction in IDirectionGB.getAllDirections())
		{
			IActivityVertex node = vertex('r'), descendant = vertex('r');
			List<IActivityVertex> next = new List<IActivityVertex> { vertex('r'), vertex('r') };
			next.ForEach(n => n.setDescendant(descendant));
			// Only the given direction is free, so both vertices must be placed through it.
			List<IDirectionGB> free = new List<IDirectionGB> { direction };
			IDirectionGB.placeNodesDirectedOut(node, next, true, new LevelPRNG(1), ref free, direction);
			// The vertex reached in that direction must lead on to next[1] the same way, and must
			// have next[0] among its four out-neighbours.
			IActivityVertex empty = direction.getHallwayByDirection(node).getEndNode();
			Assert.Same(next[1], direction.getHallwayByDirection(empty).getEndNode());
			Assert.Contains(next[0], new[] { empty.getLeftNodeDirOut(), empty.getRightNodeDirOut(), empty.getUpNodeDirOut(), empty.getDownNodeDirOut() });
		}
	}

	[Fact]
	public void MovingARowLeavesAnOccupiedCellBesideANeighbour()
	{
		// Only Down and Up are tried, because the row runs Right from first to second and these
		// move across it.
		foreach (IDirectionGB direction in new[] { DownDirectionGB.getInstance(), UpDirectionGB.getInstance() })
		{
			IGrid2D grid = new Grid2D(100, 100);
			IActivityVertex first = vertex('r'), second = vertex('r'), other = vertex('r');
			Vector2Int next = direction.getShiftPosition(51, 50);
			grid.place(50, 50, first);
			grid.place(51, 50, second);
			grid.place(next.getX(), next.getY(), other);
			RightDirectionGB.getInstance().placeToDirection(first, second);
			// The test expects both cells to keep their nodes afterwards: other stays next to
			// second, and first stays at (50, 50).
			direction.moveAllToDirection(first, ref grid);
			Assert.Same(other, grid.getPosition(next.getX(), next.getY()));
			Assert.Same(first, grid.getPosition(50, 50));
		}
	}

	[Fact]
	public void MovingARowTakesTheNodesBehindItAlong()
	{
		foreach (IDirectionGB direction in new[] { DownDirectionGB.getInstance(), UpDirectionGB.getInstance() })
		{
			IGrid2D grid = new Grid2D(100, 100);
			IActivityVertex[] row = { vertex('r'), vertex('r'), vertex('r') }, behind = { vertex('r'), vertex('r'), vertex('r') };
			// Each row node has a node behind it, one step against the move direction and linked
			// to it; the row nodes are linked Right in order.
			for (int i = 0; i < 3; i++)
			{
				Vector2Int back = direction.getOppositeDirection().getShiftPosition(50 + i, 50);
				grid.place(50 + i, 50, row[i]);
				grid.place(back.getX(), back.getY(), behind[i]);
				direction.getOppositeDirection().placeToDirection(row[i], behind[i]);
				if (i > 0) RightDirectionGB.getInstance().placeToDirection(row[i - 1], row[i]);
			}
			direction.moveAllToDirection(row[0], ref grid);
			// Every row node must move one step, and each node behind must take its row node's old
			// cell; for example, with Down, behind[1] must end at (51, 50).
			for (int i = 0; i < 3; i++)
			{
				Vector2Int moved = direction.getShiftPosition(50 + i, 50);
				Assert.Same(row[i], grid.getPosition(moved.getX(), moved.getY()));
				Assert.Same(behind[i], grid.getPosition(50 + i, 50));
			}
		}
	}
}
