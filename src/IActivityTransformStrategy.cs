/*
 * Template for rewriting one unterminal vertex: a subclass supplies a replacement graph. A null
 * result makes the vertex terminal by lowercasing its ID and dropping it from the main graph's
 * unterminal list, while a non-null one goes back to the subclass to splice in.
 */
using UnityEngine;

public abstract class IActivityTransformStrategy {

    protected IActivityTransformStrategy()
    {
    }

    public void transformActivity(IGraph mainGraph, IActivityVertex activityToTransform)
    {
        IGraph transformationGraph;

        transformationGraph = this.getTransformationGraph(activityToTransform);

        if (transformationGraph == null)
        {
            activityToTransform.setID(char.ToLower(activityToTransform.getID()));
            mainGraph.removeUnterminalActivity(activityToTransform);
        }
        else
        {
            this.connectTransformationGraph(mainGraph, activityToTransform, transformationGraph);
        }
    }
    protected abstract IGraph getTransformationGraph(IActivityVertex activityToTransform);

    protected abstract void connectTransformationGraph(IGraph mainGraph, IActivityVertex activityToTransform, IGraph transformation);
}
