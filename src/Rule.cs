using System.Collections.Generic;

/// <summary>
/// One grammar line: the letters of the new vertices, the (in, out) degrees of the replaced vertex
/// for which the line may be used, and the new vertices' edges as from-to indices.
/// </summary>
public class Rule : IRule {
	private string grammarString;
	private int childrenToCreate;
	private Vector2Int[] leftSides;
	private Vector2Int[] rightSides;
	// How often this rule has been applied; it is the digit of the vertices of each use, so the key
	// and the lock one use makes share it.
	private int numberOfUses = 0;

	public Rule(string grammarString, int childrenToCreate, Vector2Int[] leftSides, Vector2Int[] rightSides) {
		this.grammarString = grammarString;
		this.childrenToCreate = childrenToCreate;
		this.leftSides = leftSides;
		this.rightSides = rightSides;
	}

	/// <summary>
	/// Builds new vertices and lists on each call, since the caller wires them into the main graph.
	/// Starts are the vertices with no edge in, ends those with no edge out.
	/// </summary>
	public IGraph getGraph() {
		numberOfUses++;
		IActivityFactory factory = ActivityFactory.getInstance();
		IActivityVertex[] vertices = new IActivityVertex[childrenToCreate];
		List<IActivityVertex> unterminalActivities = new List<IActivityVertex>();
		for (int i = 0; i < childrenToCreate; i++) {
			vertices[i] = factory.createActivityVertex(grammarString[i], numberOfUses, i);
			if (char.IsUpper(grammarString[i])) {
				unterminalActivities.Add(vertices[i]);
			}
		}
		for (int i = 0; i < rightSides.Length; i++) {
			IActivityVertex from = vertices[rightSides[i].getX()];
			IActivityVertex to = vertices[rightSides[i].getY()];
			from.addActivityDirectedOut(to);
			to.addActivityDirectedIn(from);
		}
		List<IActivityVertex> startActivities = new List<IActivityVertex>();
		List<IActivityVertex> endActivities = new List<IActivityVertex>();
		for (int i = 0; i < childrenToCreate; i++) {
			if (vertices[i].getActivityDirectedIn().Count == 0) {
				startActivities.Add(vertices[i]);
			}
			if (vertices[i].getActivityDirectedOut().Count == 0) {
				endActivities.Add(vertices[i]);
			}
		}
		IGraph graph = new Graph(startActivities, endActivities, unterminalActivities);
		graph.setNumberOfActivities(childrenToCreate);
		return graph;
	}

	/// <summary>
	/// Every line weighs the same; a line written twice is twice as likely.
	/// </summary>
	public int getChance() {
		return 1;
	}

	public bool canBeUsed(int numberOfDirectedIn, int numberOfDirectedOut) {
		for (int i = 0; i < leftSides.Length; i++) {
			if (leftSides[i].getX() == numberOfDirectedIn && leftSides[i].getY() == numberOfDirectedOut) {
				return true;
			}
		}
		return false;
	}
}
