/*
 * Drives the main menu and the difficulty scene by clicking named buttons, and checks the scene
 * index each click leaves loaded: 0 for the menu, 1 for difficulty, 2 for play and 4 for settings.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void PlayStoresAMethodAndOpensTheDifficultyScene()
	{
		ActualGameInformation.setMethod(-1);
		run("click", "play");
		// Play must replace the -1 set beforehand with a method in 0 to 2.
		Assert.InRange(ActualGameInformation.getMethod(), 0, 2);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void BothSettingsButtonsOpenTheSettingsSceneAndExitQuits()
	{
		run("click", "settingsButton");
		Assert.Equal(4, Application.loadedLevel);
		run("click", "storno");
		run("click", "settings");
		Assert.Equal(4, Application.loadedLevel);
		run("click", "storno");
		run("click", "exitButton");
		Assert.True(Scene.quitRequested);
	}

	[Fact]
	public void DifficultyIsStoredAndThePlaySceneLoads()
	{
		ActualGameInformation.setMethod(2);
		Engine.load(1);
		run("click", "hard");
		Assert.Equal(2, ActualGameInformation.getDifficulty());
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CanvasIsScaledByTheScreenRatio()
	{
		Vector3 scale = GameObject.Find("Canvas").transform.localScale;
		// A 1920 by 1080 screen gives a y scale of about 1.78.
		Assert.Equal(new Vector3(1, 1920f / 1080f, 1), scale);
	}
}
