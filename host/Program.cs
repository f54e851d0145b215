// The example host: loads scene 0 and reads one command a line from standard input
// (click, set, frames, move, turn, tap, show), as a player's input to the engine.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Engine.load(0);
		string line;
		while (!Scene.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				Console.Write(run(words));
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("usage: click FIELD | set FIELD VALUE | frames N | move DX DY N | turn DX DY N | tap NAME | show");
			}
		}
		if (Scene.quitRequested) Console.WriteLine("quit");
	}

	/// <summary>Runs one command with the frames it takes and returns what it prints.</summary>
	public static string run(params string[] words)
	{
		switch (words[0])
		{
			case "click":
				Button button = field<Button>(words[1]);
				if (button == null || !button.gameObject.activeInHierarchy) return "no button " + words[1] + " on the screen\n";
				button.onClick.Invoke();
				Engine.frame();
				return "";
			case "set":
				Component control = field<Component>(words[1]);
				if (control is Toggle toggle) toggle.isOn = bool.Parse(words[2]);
				else if (control is Slider slider) slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
				else if (control is InputField input) input.text = string.Join(" ", words.Skip(2));
				else return "no control " + words[1] + "\n";
				return "";
			case "frames":
				Engine.frames(int.Parse(words[1]));
				return "";
			case "move":
			case "turn":
				Touches.hold(words[0] == "move" ? "joyMove" : "joyRotate", float.Parse(words[1], CultureInfo.InvariantCulture),
					float.Parse(words[2], CultureInfo.InvariantCulture), int.Parse(words[3]));
				return "";
			case "tap":
				return Touches.tap(words[1]) ? "" : "no " + words[1] + " in sight\n";
			case "show":
				return Show.text();
		}
		throw new ArgumentException(words[0]);
	}

	/// <summary>The value of a public field of that name on a script of the current scene.</summary>
	private static T field<T>(string name) where T : Component
	{
		foreach (GameObject o in Scene.objects.ToList())
		{
			foreach (MonoBehaviour mb in o.GetComponents<MonoBehaviour>())
			{
				FieldInfo f = mb.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
				if (f != null && f.GetValue(mb) is T value) return value;
			}
		}
		return null;
	}
}
