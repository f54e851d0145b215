/*
 * Grows an activity graph from one start vertex, which is first recorded as the only unterminal
 * activity. Each pass, the pick strategy chooses an unterminal vertex and the transform strategy
 * rewrites it. This repeats until nothing is left to pick or the settings refuse another
 * transformation for the current activity count.
 */
using System.Collections.Generic;
public class ActivityGraphGenerator : IActivityGraphGenerator {
	private IPickUnterminalStrategy pickStrategy;
	private IActivityTransformStrategy transformStrategy;
	private ITransformationSettings transformationSettings;

	public ActivityGraphGenerator(IPickUnterminalStrategy pickStrategy, IActivityTransformStrategy transformStrategy, ITransformationSettings transformationSettings) {
		this.pickStrategy = pickStrategy;
		this.transformStrategy = transformStrategy;
		this.transformationSettings = transformationSettings;
	}

	public IGraph generateGraph(IActivityVertex startActivity) {
		List<IActivityVertex> startActivities = new List<IActivityVertex>();
		startActivities.Add(startActivity);
		IGraph graph = new Graph(startActivities, new List<IActivityVertex>());
		IActivityVertex nextActivity;
		graph.setNumberOfActivities(1);
		graph.addUnterminalActivity(startActivity);
		int i = 0;
		graph.print();
		// The pick runs first, so a null pick ends the loop without consulting the settings. When
		// the settings refuse, a vertex already picked is left untouched.
		while ((nextActivity = pickStrategy.getUnterminalActivity(graph)) != null && transformationSettings.addTransformation(graph.getNumberOfActivities())) {
			transformStrategy.transformActivity(graph, nextActivity);
			graph.print();
			i++;
			transformationSettings.countTransformation();
		}
		DebugInfo.error("generateGraph INDEX: " + i);
		return graph;
	}
}
