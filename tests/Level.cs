// Helpers for tests in the play scene: opening it as the menus do, rebuilding its level from a
// seed through the start's own set-up, and what every method's level must hold.
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class Level : Play
{
	protected static readonly string[] difficulties = { "easy", "medium", "hard" };

	protected static void play(int method, int difficulty)
	{
		ActualGameInformation.setMethod(method);
		Engine.load(1);
		run("click", difficulties[difficulty]);
		Assert.Equal(2, Application.loadedLevel);
	}

	/// <summary>Builds a level from the seed beside what the scene holds; returns the new objects' names and places and the player's place.</summary>
	protected static string[] build(int method, int seed, int difficulty, bool isDesign)
	{
		int from = Scene.objects.Count;
		LevelStart.buildLevel(new LevelPRNG(seed), LevelStart.getAlgorithm(method), difficulty, isDesign);
		return Scene.objects.Skip(from).Select(o => o.name + o.transform.position)
			.Append("Player" + GameObject.Find("Player").transform.position).ToArray();
	}

	/// <summary>Replaces the scene's level by the one the seed gives, with the run's progress cleared.</summary>
	protected static void rebuild(int method, int seed, int difficulty)
	{
		Transform level = GameObject.Find("level").transform;
		for (int i = 0; i < level.childCount; i++) Object.Destroy(level.GetChild(i).gameObject);
		Scene.destroyPending();
		ActualGameInformation.PLAYER.clearTotalGold();
		ActualGameInformation.PLAYER.clearKeys();
		build(method, seed, difficulty, false);
	}

	protected static int count(string name)
	{
		return Scene.objects.Count(o => o && o.name == name);
	}

	/// <summary>Rooms, hallways, keys for every lock, counted gold, torches, floor, roof, player and portal.</summary>
	protected static void assertLevel()
	{
		Assert.True(count("room") > 1, "rooms");
		Assert.True(count("hallway") > 0, "hallways");
		Assert.True(count("wall") > count("room"), "walls");
		Assert.True(count("torch_w_particles_light") > 0, "torches");
		Assert.Equal(1, count("Floor"));
		Assert.Equal(1, count("Roof"));
		Assert.Equal(1, count("Portal"));
		Assert.Equal(count("Gold"), ActualGameInformation.PLAYER.getTotalNumberOfGolds());
		int[] keys = Scene.objects.Select(o => o.GetComponent<KeyLogic>()).Where(k => k != null).Select(k => k.keyID).ToArray();
		foreach (DoorLogic door in Scene.objects.Select(o => o.GetComponent<DoorLogic>()).Where(d => d != null && d.keyID >= 0))
		{
			Assert.Contains(door.keyID, keys);
		}
		Assert.NotEqual(new Vector3(0, 1, 0), GameObject.Find("Player").transform.position);
	}

	/// <summary>Puts the player at that distance from the object, facing it, from a side where nothing stands between.</summary>
	protected static void stepUpTo(GameObject target, float distance)
	{
		Assert.True(trySteppingUpTo(target, distance), "no side of " + target.name + " is open");
	}

	protected static bool trySteppingUpTo(GameObject target, float distance)
	{
		Transform player = GameObject.Find("Player").transform;
		BoxCollider box = target.GetComponentInChildren<BoxCollider>();
		Vector3 aim = box.transform.TransformPoint(box.center);
		for (int yaw = 0; yaw < 360; yaw += 45)
		{
			player.eulerAngles = new Vector3(0, yaw, 0);
			Vector3 at = aim - player.forward * distance;
			player.position = new Vector3(at.x, 1, at.z);
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(aim)), out hit) && hit.collider == box) return true;
		}
		return false;
	}
}
