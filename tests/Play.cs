// Tests drive the scenes as the host does: each test starts the game at scene 0 with its own
// settings folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	private readonly string folder = Path.Combine(Path.GetTempPath(), "maze-tests-" + Guid.NewGuid().ToString("N"));

	protected Play()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		Scene.quitRequested = false;
		Scene.errors.Clear();
		Time.timeScale = 1;
		ActualGameInformation.PLAYER = null;
		Engine.load(0);
	}

	protected static string run(params string[] command)
	{
		return Program.run(command);
	}

	public void Dispose()
	{
		Assert.Empty(Scene.errors);
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}
}
