using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Grammar class - loads grammar from file.
/// </summary>
public class Grammar : IGrammar {

	private Dictionary<char, IRules> grammarRules;

	private IActivityFactory activityFactory;

	public Grammar() {
	}

	/// <summary>
	/// Gets the required transformation of activity.
	/// </summary>
	/// <param name="activityVertex">activity vertex that is replaced</param>
	/// <returns>depends on activityVertex.getID()</returns>
	public IRules getTransformation(IActivityVertex activityVertex) {
		if (grammarRules != null) {
			IRules rules;
			// An unknown ID leaves rules null, so the caller gets null both for an unknown ID and
			// before any grammar is loaded.
			grammarRules.TryGetValue(activityVertex.getID(), out rules);
			return rules;
		}
		return null;
	}

	/// <summary>
	/// Loads the grammar.
	/// <para>Reads file line by line. Separate file into categories ,: / and by this creates Rule object.</para>
	/// <para>All rules is stored by key activityVertex.ID and contains all rules that transforms activityVertex.ID once grammar is loaded.</para>
	/// </summary>
	/// <param name="file">.csv file that contains</param>
	public void loadGrammar(string file) {
		if (activityFactory == null) {
			activityFactory = ActivityFactory.getInstance();
		}
		if (grammarRules == null) {
			grammarRules = new Dictionary<char, IRules>();
		}
		TextAsset fileToRead; // TextAsset for reading
		// Resources.Load looks the name up under a Resources folder and needs no extension, as in
		// files/easygrammar.
		fileToRead = (TextAsset)Resources.Load("files/" + file, typeof(TextAsset));
		if (fileToRead == null) {
			DebugInfo.error("NOT ABLE TO FIND FILE!!!");
			return;
		}
		// Each line has the form key/grammar/count:pairs:pairs, where pairs are a-b values joined
		// by commas; a line that does not match, such as a trailing empty line, makes the indexing
		// or int.Parse throw.
		string[] lines = fileToRead.text.Split('\n');
		for (int i = 0; i < lines.Length; i++) {
			string[] category = lines[i].Split('/');
			char keyID = category[0][0];
			string grammarString = category[1];
			string[] restCategories = category[2].Split(':');
			int childrenToCreate = int.Parse(restCategories[0]); // first number tells how many children are created
			// following numbers separated by , are for isolated vertices and then children
			string[] leftSeparatedNeighbours = restCategories[1].Split(',');
			string[] rightSeparatedNeighbours = restCategories[2].Split(',');
			Vector2Int[] leftSides = new Vector2Int[leftSeparatedNeighbours.Length];
			Vector2Int[] rightSides = new Vector2Int[rightSeparatedNeighbours.Length];
			for (int t = 0; t < leftSeparatedNeighbours.Length; t++) {
				string[] neighbours = leftSeparatedNeighbours[t].Split('-');
				leftSides[t] = new Vector2Int(int.Parse(neighbours[0]), int.Parse(neighbours[1]));
			}
			for (int t = 0; t < rightSeparatedNeighbours.Length; t++) {
				string[] neighbours = rightSeparatedNeighbours[t].Split('-');
				rightSides[t] = new Vector2Int(int.Parse(neighbours[0]), int.Parse(neighbours[1]));
			}

			IRules rules;
			// Rules sharing a key character are collected into one Rules set, so several lines can
			// give alternatives for the same vertex.
			if (!grammarRules.TryGetValue(keyID, out rules)) {
				rules = new Rules();
				grammarRules.Add(keyID, rules);
			}
			IRule newRule = new Rule(grammarString, childrenToCreate, leftSides, rightSides);
			rules.addRule(newRule);
		}
	}

	/// <summary>
	/// Loads the activities - used only for special graphs - loaded from file.
	/// </summary>
	/// <param name="part">string that represents separated activityVertex by ,</param>
	/// <param name="loadedActivities">dictionary of activityVerteces</param>
	/// <returns>list of activityVerteces from separated string</returns>
	public List<IActivityVertex> loadActivities(string part, ref Dictionary<string, IActivityVertex> loadedActivities) {
		string[] separated = part.Split(',');
		// Capacity is the string length and not the item count; it only reserves space.
		List<IActivityVertex> newActivities = new List<IActivityVertex>(part.Length);
		for (int i = 0; i < separated.Length; i++) {
			IActivityVertex vertex;
			if (loadedActivities.TryGetValue(separated[i], out vertex)) {
				newActivities.Add(vertex);
			} else {
				// Missing names are logged and skipped, so the result can be shorter than the
				// number of names.
				DebugInfo.error("LOAD ACTIVITIES VALUE NOT FOUND!!!");
			}
		}
		return newActivities;
	}
}
