using UnityEngine;

/// <summary>
/// Measures the run: it starts with the level, since it sits on the portal built with the level.
/// </summary>
public class TimeCounter : MonoBehaviour {
	private float startTime;

	void Start () {
		startTime = Time.time;
	}

	/// <summary>
	/// Whole seconds since the level started.
	/// </summary>
	public int getTimeInfo () {
		return (int) (Time.time - startTime);
	}
}
