/// <summary>
/// Limits the graph's growth: at most maxTransformations rewrite passes, and no pass once the graph
/// has maxActivities vertices.
/// </summary>
public class TransformationSettings : ITransformationSettings {
	private int maxTransformations;
	private int maxActivities;
	private int transformations = 0;

	public TransformationSettings(int maxTransformations, int maxActivities) {
		this.maxTransformations = maxTransformations;
		this.maxActivities = maxActivities;
	}

	public bool addTransformation(int actualNumberOfActivities) {
		return transformations < maxTransformations && actualNumberOfActivities < maxActivities;
	}

	public void countTransformation() {
		transformations++;
	}
}
