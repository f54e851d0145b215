// The example host's touches: holding a joystick and tapping what the screen shows.
using System.Linq;
using UnityEngine;

public static class Touches
{
	/// <summary>Holds the stick at (dx, dy) of its half width from its centre for n frames, then lets go.</summary>
	public static void hold(string stick, float dx, float dy, int n)
	{
		RectTransform rect = GameObject.Find(stick).GetComponent<RectTransform>();
		Vector2 at = new Vector2(rect.position.x + dx * rect.sizeDelta.x / 2, rect.position.y + dy * rect.sizeDelta.y / 2);
		for (int i = 0; i < n && !Scene.quitRequested; i++) touch(0, at, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
		touch(0, at, TouchPhase.Ended);
	}

	/// <summary>Taps the screen where the nearest visible object of that name is drawn.</summary>
	public static bool tap(string name)
	{
		Camera camera = Camera.main;
		Vector3[] seen = Scene.objects.Where(o => o && o.activeInHierarchy && o.name == name)
			.Select(o => camera.WorldToScreenPoint(aim(o)))
			.Where(p => p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
			.OrderBy(p => p.z).ToArray();
		if (seen.Length == 0) return false;
		Vector2 at = new Vector2(seen[0].x, seen[0].y);
		touch(1, at, TouchPhase.Began);
		touch(1, at, TouchPhase.Ended);
		return true;
	}

	/// <summary>The centre of what is drawn: the object's collider, else its position.</summary>
	private static Vector3 aim(GameObject o)
	{
		BoxCollider box = o.GetComponentInChildren<BoxCollider>();
		return box != null ? box.transform.TransformPoint(box.center) : o.transform.position;
	}

	private static void touch(int finger, Vector2 at, TouchPhase phase)
	{
		Input.current.Add(new Touch { fingerId = finger, position = at, phase = phase });
		Engine.frame();
		Input.current.Clear();
	}
}
