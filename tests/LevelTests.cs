/*
 * Builds whole levels in the play scene for each of the three methods and checks what the scene
 * then holds. play opens the scene with a method and difficulty chosen through the menus. build
 * results are lists of object names with positions, so two equal lists mean the same objects in
 * the same places and order. Going by the tests, method 0 is grammar-based, 1 agent-based and 2
 * space partitioning.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Level
{
	[Fact]
	public void ThePlaySceneStartsWithAFreshSeedAndNoProgress()
	{
		// Progress set before play must be gone afterwards: gold and keys are zero, and the total
		// equals the gold objects in the new level.
		ActualGameInformation.PLAYER = new Player();
		ActualGameInformation.PLAYER.addGold(3);
		ActualGameInformation.PLAYER.addTotalGold(50);
		ActualGameInformation.PLAYER.addKey(1);
		play(2, 0);
		int seed = ActualGameInformation.getGameSeed();
		Assert.Equal(0, ActualGameInformation.PLAYER.getGold());
		Assert.Equal(0, ActualGameInformation.PLAYER.getNumberOfkeys());
		Assert.Equal(count("Gold"), ActualGameInformation.PLAYER.getTotalNumberOfGolds());
		// A second play must draw a different seed.
		play(2, 0);
		Assert.NotEqual(seed, ActualGameInformation.getGameSeed());
	}

	[Fact]
	public void SpacePartitioningLevelAtEveryDifficulty()
	{
		for (int difficulty = 0; difficulty < 3; difficulty++)
		{
			play(2, difficulty);
			assertLevel();
		}
	}

	[Fact]
	public void GrammarBasedLevelAtEveryDifficulty()
	{
		for (int difficulty = 0; difficulty < 3; difficulty++)
		{
			play(0, difficulty);
			assertLevel();
		}
	}

	[Fact]
	public void AgentBasedLevelAtEveryDifficulty()
	{
		for (int difficulty = 0; difficulty < 3; difficulty++)
		{
			play(1, difficulty);
			assertLevel();
		}
	}

	[Fact]
	public void TheSameSeedGivesTheSameLevelForEveryMethod()
	{
		play(2, 0);
		for (int method = 0; method < 3; method++)
		{
			// Builds twice with seed 11 at difficulty 1; the compared lists end with the player's
			// place.
			Assert.Equal(build(method, 11, 1, false), build(method, 11, 1, false));
		}
	}

	[Fact]
	public void DesignModeBuildsNoRoofAndPlacesNoPlayer()
	{
		play(2, 0);
		string before = "Player" + GameObject.Find("Player").transform.position;
		string[] design = build(2, 5, 2, true);
		Assert.DoesNotContain(design, o => o.StartsWith("Roof"));
		// In design mode the player's place stays as it was before, while a normal build with the
		// same seed moves the player.
		Assert.Equal(before, design.Last());
		Assert.NotEqual(before, build(2, 5, 2, false).Last());
	}

	[Fact]
	public void OlderAgentBasedAlgBuildsItsOwnLevelInThePlayScene()
	{
		play(1, 0);
		for (int difficulty = 0; difficulty < 3; difficulty++)
		{
			int from = Scene.objects.Count, gold = ActualGameInformation.PLAYER.getTotalNumberOfGolds();
			// AgentBasedAlg takes the seed 21 and the difficulty directly, and the second run's
			// new objects must repeat the first run's in the same order.
			new AgentBasedAlg().generateLevel(21, difficulty);
			GameObject[] built = Scene.objects.Skip(from).ToArray();
			new AgentBasedAlg().generateLevel(21, difficulty);
			Assert.Equal(built.Select(o => o.name + o.transform.position), Scene.objects.Skip(from + built.Length).Select(o => o.name + o.transform.position));
			Assert.Equal("level", built[0].name);
			Assert.True(built.Count(o => o.name == "room") > 1 && built.Any(o => o.name == "hallway"));
			Assert.Single(built, o => o.name == "Floor");
			Assert.Single(built, o => o.name == "Portal");
			Assert.DoesNotContain(built, o => o.name == "Roof");
			// The player's total rises by twice the number of gold objects, for example by 10 for
			// 5 of them.
			Assert.Equal(2 * built.Count(o => o.name == "Gold"), ActualGameInformation.PLAYER.getTotalNumberOfGolds() - gold);
		}
	}

	[Fact]
	public void SavedSettingsApplyInTheLevel()
	{
		// map on, north off, key off, portal on, gold on, particles off, movement 5, rotation 120
		new FileController().savePlayerSettings(new PlayerData(true, false, false, true, true, false, 5, 120, 7));
		play(2, 2);
		// One frame runs before counting, so the saved settings are applied first.
		run("frames", "1");
		// With particles off, every torch is the pivot kind.
		Assert.True(count("torchWithPivot") > 0 && count("torch_w_particles_light") == 0);
		ActualGameInformation.PLAYER.getJoystick(out float movement, out float rotation);
		Assert.Equal((5f, 120f), (movement, rotation));

		new FileController().savePlayerSettings(new PlayerData(false, true, true, true, true, true, 5, 120, 7));
		play(2, 0);
		run("frames", "1");
		// With the map off, no textured item is drawn.
		Assert.DoesNotContain(GUI.drawn, d => d.texture != null);
		Assert.True(count("torch_w_particles_light") > 0 && count("torchWithPivot") == 0);
	}
}
