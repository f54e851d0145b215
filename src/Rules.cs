using System.Collections.Generic;

/// <summary>
/// All grammar lines for one vertex letter.
/// </summary>
public class Rules : IRules {
	private List<IRule> rules = new List<IRule>();

	public Rules() {
	}

	public void addRule(IRule rule) {
		rules.Add(rule);
	}

	/// <summary>
	/// Draws one of the rules usable for these degrees, weighted by chance, and returns its graph;
	/// null when none is usable, which makes the vertex terminal.
	/// </summary>
	public IGraph getTransformationRule(ILevelPRNG rnd, int activitiesdirectedIn, int activitiesdirectedOut) {
		List<IRule> usable = new List<IRule>();
		int chances = 0;
		for (int i = 0; i < rules.Count; i++) {
			if (rules[i].canBeUsed(activitiesdirectedIn, activitiesdirectedOut)) {
				usable.Add(rules[i]);
				chances += rules[i].getChance();
			}
		}
		if (usable.Count == 0) {
			return null;
		}
		// getRandomInt includes its bound, so the draw is 0 to chances - 1.
		int drawn = rnd.getRandomInt(chances - 1);
		for (int i = 0; i < usable.Count; i++) {
			drawn -= usable[i].getChance();
			if (drawn < 0) {
				return usable[i].getGraph();
			}
		}
		return null;
	}
}
