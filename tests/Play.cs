// Tests drive the scenes as the host does: each test starts the game at scene 0 with its own
// settings folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	/// <summary>The survey stand-in, reached through http_proxy as the README says.</summary>
	protected static SurveyServer survey = startSurvey(0);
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

	protected static SurveyServer startSurvey(int port)
	{
		SurveyServer server = new SurveyServer(port);
		server.start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.port);
		return server;
	}

	/// <summary>Runs frames until the condition holds, at most n.</summary>
	protected static void framesUntil(Func<bool> condition, int n = 400)
	{
		for (int i = 0; i < n && !condition(); i++)
		{
			Engine.frame();
			System.Threading.Thread.Sleep(5);
		}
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
