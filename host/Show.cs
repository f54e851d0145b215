// The example host's screen as text: the scene, the level's counts and places, the UI and the GUI.
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Show
{
	/// <summary>
	/// Lines come in a fixed order: the scene index, the level summary only in scene 2, the UI
	/// values of active objects, then the entries in GUI.drawn.
	/// </summary>
	public static string text()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene " + Scene.loadedLevel);
		if (Scene.loadedLevel == 2) level(s);
		// Inactive objects are skipped, so controls under a hidden parent do not appear.
		foreach (GameObject o in Scene.objects.Where(o => o && o.activeInHierarchy))
		{
			if (o.GetComponent<Text>() is Text t) s.AppendLine("text " + o.name + ": " + t.text);
			if (o.GetComponent<Toggle>() is Toggle g) s.AppendLine("toggle " + o.name + ": " + g.isOn);
			if (o.GetComponent<Slider>() is Slider l) s.AppendLine("slider " + o.name + ": " + l.value);
			if (o.GetComponent<InputField>() is InputField f) s.AppendLine("field " + o.name + ": " + f.text);
		}
		foreach (GUIDrawn d in GUI.drawn)
		{
			// An entry with a texture prints its name, position and rotation. Any other entry
			// prints as a quoted label.
			s.AppendLine(d.texture != null ? "texture " + d.texture.name + " at " + d.position + " turned " + d.rotation : "label \"" + d.text + "\" at " + d.position);
		}
		return s.ToString();
	}

	private static void level(StringBuilder s)
	{
		GameObject[] all = Scene.objects.Where(o => o).ToArray();
		// Counts go by exact object name, so a renamed object is missed.
		int count(string name) => all.Count(o => o.name == name);
		s.AppendLine("rooms " + count("room") + ", walls " + count("wall") + ", hallways " + count("hallway") + ", doors " + count("DoorLock")
			+ ", keys " + count("Key") + ", gold " + count("Gold") + ", torches " + (count("torchWithPivot") + count("torch_w_particles_light"))
			+ " (" + (count("torchWithPivot") > 0 ? "torchWithPivot" : "torch_w_particles_light") + "), floor " + count("Floor") + ", roof " + count("Roof"));
		GameObject player = GameObject.Find("Player");
		s.AppendLine("Player " + player.transform.position + " facing " + player.transform.eulerAngles.y.ToString("F0")
			+ ", camera pitch " + Camera.main.transform.localRotation.eulerAngles.x.ToString("F0"));
		foreach (GameObject o in all.Where(o => o.name == "Portal" || o.name == "Gold")) s.AppendLine(o.name + " " + o.transform.position);
		foreach (KeyLogic k in all.Select(o => o.GetComponent<KeyLogic>()).Where(k => k != null)) s.AppendLine("Key " + k.keyID + " " + k.transform.position);
		foreach (DoorLogic d in all.Select(o => o.GetComponent<DoorLogic>()).Where(d => d != null))
		{
			string state = d.objectToAnimate.GetComponent<Animation>().lastPlayed == "openDoor" ? "open" : "shut";
			// A negative keyID prints as plain. The position is taken from the door's grandparent,
			// and the door counts as open only when the last animation played was "openDoor".
			s.AppendLine("Door " + (d.keyID < 0 ? "plain" : "lock " + d.keyID) + " " + d.transform.parent.parent.position + " " + state);
		}
	}
}
