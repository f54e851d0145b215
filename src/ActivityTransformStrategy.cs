/*
 * Applies one grammar rewrite to an activity vertex. getTransformationGraph asks the grammar for a
 * rule graph that matches the vertex's in- and out-degree. connectTransformationGraph splices that
 * graph into the main graph in place of the vertex. The old vertex leaves the unterminal set and
 * is destroyed, and the rule graph's unterminal activities are merged in.
 */
using System.Collections.Generic;

public class ActivityTransformStrategy : IActivityTransformStrategy {
	private ILevelPRNG rnd;
	private IGrammar grammar;

	public ActivityTransformStrategy(ILevelPRNG rnd, IGrammar grammar) {
		this.rnd = rnd;
		this.grammar = grammar;
	}

	/// <summary>
	/// A start activity is swapped for the rule's start activities, having no in neighbours to link;
	/// any activity has its in and out neighbours attached to the rule graph's ends.
	/// </summary>
	protected override void connectTransformationGraph(IGraph mainGraph, IActivityVertex activityToTransform, IGraph transformationGraph) {
		if (mainGraph.getStartActivities().Contains(activityToTransform)) {
			mainGraph.removeStartActivity(activityToTransform);
			mainGraph.addStartActivities(transformationGraph.getStartActivities());
			transformationGraph.connectEnd(activityToTransform.getActivityDirectedOut(), this.rnd);
			mainGraph.removeUnterminalActivity(activityToTransform);
			activityToTransform.destroy();
			// The count grows by the rule graph's size minus the replaced vertex; a rule graph of
			// 3 activities adds 2.
			mainGraph.addNumberOfActivities(transformationGraph.getNumberOfActivities() - 1);
			mainGraph.addUnterminalActivities(transformationGraph.getUnterminalActivities());
			return;
		}
		// The neighbour lists are read while the vertex is still intact, before destroy runs
		// further down.
		List<IActivityVertex> activitiesInFrom = activityToTransform.getActivityDirectedIn();
		List<IActivityVertex> activitiesOutFrom = activityToTransform.getActivityDirectedOut();
		transformationGraph.connectStart(activitiesInFrom, this.rnd);
		transformationGraph.connectEnd(activitiesOutFrom, this.rnd);
		mainGraph.removeUnterminalActivity(activityToTransform);
		activityToTransform.destroy();
		mainGraph.addUnterminalActivities(transformationGraph.getUnterminalActivities());
		mainGraph.addNumberOfActivities(transformationGraph.getNumberOfActivities() - 1);
	}

	protected override IGraph getTransformationGraph(IActivityVertex activityToTransform) {
		// The current neighbour counts go to the rule lookup so that the chosen rule graph has
		// ends matching the links it must take over.
		return grammar.getTransformation(activityToTransform).getTransformationRule(rnd, activityToTransform.getActivityDirectedIn().Count, activityToTransform.getActivityDirectedOut().Count);
	}
}
