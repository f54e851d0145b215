/*
 * Plays the space-partitioning level as a player would. The tests place the player by hand, send
 * move, turn, tap and click commands, and then check position, HUD text, door animations, drawn
 * GUI items and the results posted to the survey server. lockedLevel rebuilds the level from seed
 * 1 upward until a locked door's key can be seen from 5 away, so taps from 5 and from 3 can be
 * compared. Frames are run before reading the HUD or drawn items.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : Level
{
	private static Transform player { get { return GameObject.Find("Player").transform; } }

	private static string hud(string name)
	{
		// One frame runs first, so the Text shows the result of the last action.
		run("frames", "1");
		return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	/// <summary>The first seed whose space-partitioning level has a locked door whose key can be seen from 5 away.</summary>
	private static DoorLogic lockedLevel()
	{
		play(2, 2);
		// The loop has no upper bound and ends only when some seed gives such a door.
		for (int seed = 1; ; seed++)
		{
			rebuild(2, seed, 2);
			foreach (DoorLogic door in Scene.objects.Select(o => o.GetComponent<DoorLogic>()).Where(d => d != null && d.keyID >= 0))
			{
				if (trySteppingUpTo(key(door.keyID), 5)) return door;
			}
		}
	}

	private static GameObject key(int keyID)
	{
		return Scene.objects.First(o => o.GetComponent<KeyLogic>() is KeyLogic k && k.keyID == keyID);
	}

	[Fact]
	public void JoysticksMoveAndTurnThePlayerAtTheSavedSpeeds()
	{
		play(2, 0);
		player.position = new Vector3(10, 1, 10);
		run("move", "0", "1", "20");
		// Full forward input held for 20 frames moves the player 3.5 along z.
		Assert.Equal(new Vector3(10, 1, 13.5f), player.position);
		// Half sideways input for 20 frames turns the player 45 degrees; the next move goes 3.5
		// along that heading, about 2.47 on each of x and z.
		run("turn", "0.5", "0", "20");
		Assert.Equal(45, player.eulerAngles.y, 2);
		run("move", "0", "1", "20");
		Assert.True(Vector3.Distance(new Vector3(10 + 3.5f * 0.7071f, 1, 13.5f + 3.5f * 0.7071f), player.position) < 0.01f);
		run("turn", "0", "1", "10");
		// Vertical turn input tilts the camera, not the player; 10 frames tilt it 45 degrees up,
		// which reads as 315.
		Assert.Equal(360 - 45, Camera.main.transform.localRotation.eulerAngles.x, 2);
	}

	[Fact]
	public void ALockedDoorOpensOnlyWithItsKeyTakenWithinReach()
	{
		DoorLogic door = lockedLevel();
		Animation animation = door.objectToAnimate.GetComponent<Animation>();
		GameObject key = PlayTests.key(door.keyID);
		stepUpTo(door.gameObject, 2);
		run("tap", "DoorLock");
		// Tapping the lock without the key starts no animation.
		Assert.Null(animation.lastPlayed);

		stepUpTo(key, 5);
		// The key is still there after a tap from 5 away and gone after a tap from 3, so reach
		// lies between the two.
		run("tap", "Key");
		Assert.True(key);
		stepUpTo(key, 3);
		run("tap", "Key");
		Assert.False(key);
		Assert.Equal("1", hud("numberOfKeys"));

		stepUpTo(door.gameObject, 2);
		run("tap", "DoorLock");
		Assert.Equal("openDoor", animation.lastPlayed);
		// 30 frames pass between opening the door and tapping it again.
		run("frames", "30");
		run("tap", "DoorLock");
		Assert.Equal("closeDoor", animation.lastPlayed);
	}

	[Fact]
	public void GoldTappedWithinReachIsTakenOnce()
	{
		play(2, 2);
		int total = ActualGameInformation.PLAYER.getTotalNumberOfGolds();
		GameObject gold = GameObject.Find("Gold");
		stepUpTo(gold, 3);
		run("tap", "Gold");
		Assert.False(gold);
		Assert.Equal("1/" + total, hud("gold_info"));
	}

	[Fact]
	public void PausePanelStopsTheClockAndItsButtonsWork()
	{
		play(2, 0);
		run("click", "panelMenuButton");
		run("frames", "1");
		Assert.Contains(GUI.drawn, d => d.text == "Game is paused!");
		Assert.Equal(0, Time.timeScale);
		run("click", "panelMenuButton");
		Assert.Equal(1, Time.timeScale);
		run("click", "map");
		run("frames", "1");
		Assert.Empty(GUI.drawn.Where(d => d.texture != null));
		run("click", "map");
		run("frames", "1");
		Assert.NotEmpty(GUI.drawn.Where(d => d.texture != null));
		run("click", "panelMenuButton");
		run("click", "restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		run("click", "easy");
		run("click", "panelMenuButton");
		run("click", "menu");
		Assert.Equal(0, Application.loadedLevel);
		play(2, 0);
		run("click", "panelMenuButton");
		run("click", "quit");
		Assert.True(Scene.quitRequested);
	}

	[Fact]
	public void RadarDrawsTheChosenTargetsTurnedWithThePlayer()
	{
		new FileController().savePlayerSettings(new PlayerData(true, true, false, true, true, true, 3.5f, 90, 7));
		play(2, 0);
		// Gold lies beyond its distance of 30 along z only, so none of it is drawn.
		foreach (GameObject gold in GameObject.FindGameObjectsWithTag("Gold")) gold.transform.position = player.position + new Vector3(0, 0, 40);
		run("turn", "0.5", "0", "20");
		run("frames", "1");
		GUIDrawn[] markers = GUI.drawn.Where(d => d.texture.name.EndsWith("Marker")).ToArray();
		Assert.Equal(new[] { "northMarker", "portalMarker" }, markers.Select(d => d.texture.name).OrderBy(n => n));
		// A 45-degree turn shows as -45 on every marker.
		Assert.All(markers, d => Assert.Equal(-45, d.rotation, 2));
	}

	[Fact]
	public void WalkingIntoThePortalPostsTheResultsAndOpensTheRating()
	{
		play(2, 0);
		// Cleared under the list's lock, so only this run's post is counted.
		lock (survey.received) survey.received.Clear();
		run("frames", "40");
		GameObject portal = GameObject.Find("Portal");
		stepUpTo(portal, 3);
		run("move", "0", "1", "20");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, ActualGameInformation.getPlayerFinishTime());
		// The post arrives later, so frames run until it does, up to 400.
		framesUntil(() => survey.received.Count > 0);
		var post = Assert.Single(survey.received);
		Assert.Equal("/experiments/experimentpost2.php", post.Key);
		string form = string.Join(" ", post.Value.Select(f => f.Key + "=" + f.Value));
		Assert.Contains("submit=2 seed=" + ActualGameInformation.getGameSeed(), form);
		// Ratings that were never given are sent as -1.
		Assert.Contains("rate_difficulty=-1 rate_orientation=-1 rate_sinuosity=-1 rate_entertaining=-1 device_id=" + SystemInfo.deviceUniqueIdentifier, form);
	}
}
