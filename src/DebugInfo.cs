using UnityEngine;

/// <summary>
/// The project's logger on the engine's Debug; normal messages are written only in debug mode.
/// </summary>
public static class DebugInfo {

	private static bool debug = false;

	public static bool isDebug() {
		return debug;
	}

	public static void normal(string message) {
		if (debug) {
			Debug.Log(message);
		}
	}

	public static void warning(string message) {
		Debug.LogWarning(message);
	}

	public static void error(string message) {
		Debug.LogError(message);
	}
}
