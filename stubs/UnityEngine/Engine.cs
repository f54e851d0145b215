// Stand-in for the Unity engine: Application, Screen, Time, Debug, SystemInfo and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>The scene loads after the current frame, when the host takes pendingLevel.</summary>
		public static void LoadLevel(int index)
		{
			Scene.pendingLevel = index;
		}

		public static void Quit()
		{
			Scene.quitRequested = true;
		}

		public static int loadedLevel { get { return Scene.loadedLevel; } }

		/// <summary>UNITY_PERSISTENT_DATA_PATH points it elsewhere, so a run or a test keeps its own files.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "maze-study");
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Time
	{
		/// <summary>One frame of the host's loop, in seconds before timeScale.</summary>
		public const float FRAME = 0.05f;

		public static float time;
		public static float deltaTime = FRAME;
		public static float timeScale { get; set; } = 1;

		/// <summary>Called by the host at the start of each frame.</summary>
		public static void advance()
		{
			deltaTime = FRAME * timeScale;
			time += deltaTime;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public static class SystemInfo
	{
		/// <summary>Stable on one machine: derived from the machine's name.</summary>
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The Resources folder: RESOURCES_PATH, else the first Resources folder above the program.</summary>
		public static string folder
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("RESOURCES_PATH");
				if (!string.IsNullOrEmpty(path)) return path;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				{
					string candidate = Path.Combine(d.FullName, "Resources");
					if (Directory.Exists(candidate)) return candidate;
				}
				return "Resources";
			}
		}

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object cached)) return cached;
			Object asset = null;
			string file = Path.Combine(folder, path);
			if (File.Exists(file + ".prefab.json")) asset = Placeholder.build(File.ReadAllText(file + ".prefab.json"));
			else if (File.Exists(file + ".mat")) asset = new Material { name = Path.GetFileName(path) };
			else if (File.Exists(file + ".txt")) asset = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			if (asset != null) loaded[path] = asset;
			return asset;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
