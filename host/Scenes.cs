// The example host's scenes: builds each scene's objects with the public fields its scripts expect,
// as the engine's scene files would.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Engine.load calls this after Scene.clear and while Scene.loading is true, so every object
	/// made here belongs to the new scene. An index other than 0 to 4 matches no case and leaves
	/// the scene empty.
	/// </summary>
	public static void build(int index)
	{
		switch (index)
		{
			case 0:
				// Each script's public fields are filled right after AddComponent. Program.field
				// looks buttons up by these field names, so the command "click play" reaches
				// menu.play.
				MainMenuCanvas menu = new GameObject("MainMenuCanvas").AddComponent<MainMenuCanvas>();
				menu.play = ui<Button>("play");
				menu.settingsButton = ui<Button>("settingsButton");
				menu.exitButton = ui<Button>("exitButton");
				menu.settings = ui<Button>("settings");
				new GameObject("Canvas").AddComponent<GUIAspectRatioScale>();
				break;
			case 1:
				DifficultyMenuCanvas difficulty = new GameObject("DifficultyMenuCanvas").AddComponent<DifficultyMenuCanvas>();
				difficulty.easy = ui<Button>("easy");
				difficulty.medium = ui<Button>("medium");
				difficulty.hard = ui<Button>("hard");
				break;
			case 2:
				buildPlayScene();
				break;
			case 3:
				RatingForm rating = new GameObject("RatingForm").AddComponent<RatingForm>();
				rating.sendRankingButton = ui<Button>("sendRankingButton");
				rating.mainMenu = ui<Button>("mainMenu");
				rating.experiment_idField = ui<InputField>("experiment_idField");
				rating.experiment_idField.transform.position = new Vector3(960, 540, 0);
				break;
			case 4:
				SettingCanvas settings = new GameObject("SettingCanvas").AddComponent<SettingCanvas>();
				settings.accept = ui<Button>("accept");
				settings.storno = ui<Button>("storno");
				settings.map = ui<Toggle>("map");
				settings.north = ui<Toggle>("north");
				settings.key = ui<Toggle>("key");
				settings.portal = ui<Toggle>("portal");
				settings.gold = ui<Toggle>("gold");
				settings.particlesSystemToggle = ui<Toggle>("particlesSystemToggle");
				settings.rotation = ui<Slider>("rotation");
				settings.movement = ui<Slider>("movement");
				settings.torchRange = ui<Slider>("torchRange");
				break;
		}
	}

	private static void buildPlayScene()
	{
		new GameObject("level");
		GameObject player = new GameObject("Player");
		// With the player at height 1 and the camera at local height 0.6 under it, the camera
		// starts at world height 1.6.
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<CharacterController>();
		Radar radar = player.AddComponent<Radar>();
		// The three arrays pair up by index: tag "Gold" goes with the goldMarker texture and
		// distance 30, and tag "North" with northMarker and 100000.
		radar.objectTags = new[] { "Gold", "Key", "North", "Portal" };
		radar.Navtexture = new[] { texture("goldMarker"), texture("keyMarker"), texture("northMarker"), texture("portalMarker") };
		radar.distances = new[] { 30, 30, 100000, 100000 };
		radar.NavCompass = texture("compass");
		radar.CompassBackground = texture("compassBackground");
		radar.Size = 300;
		player.AddComponent<PortalLogic>();
		GameObject camera = new GameObject("Main Camera");
		// The tag makes this camera Camera.main, which both Show.level and Touches.tap use.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.parent = player.transform;
		camera.transform.localPosition = new Vector3(0, 0.6f, 0);
		GameObject north = new GameObject("North");
		north.tag = "North";
		// This object carries the "North" tag from the radar's list. It sits at the same 100000 as
		// that tag's distance.
		north.transform.position = new Vector3(0, 0, 100000);

		// Touches.hold finds the sticks by these names and offsets by half of the 300-pixel
		// sizeDelta. For example, "move 1 0 N" touches (350, 200).
		stick("joyMove", new Vector2(200, 200)).AddComponent<TouchDetection>();
		GameObject joyRotate = stick("joyRotate", new Vector2(Screen.width - 200, 200));
		joyRotate.AddComponent<TouchDetection>().rotation = true;
		joyRotate.AddComponent<TouchDetection>().rotation = true;

		ButtonDesign hud = new GameObject("ButtonDesign").AddComponent<ButtonDesign>();
		hud.panelMenuButton = ui<Button>("panelMenuButton");
		// Restart, menu and quit are reparented under this panel below. While the panel is
		// inactive they are not activeInHierarchy, so Program's click reports them as not on the
		// screen and Show skips them.
		hud.panel = new GameObject("panel", typeof(RectTransform)).GetComponent<RectTransform>();
		hud.style = new GUIStyle();
		hud.restart = ui<Button>("restart");
		hud.menu = ui<Button>("menu");
		hud.quit = ui<Button>("quit");
		hud.map = ui<Button>("map");
		hud.gold_info = ui<Text>("gold_info");
		hud.numberOfKeys = ui<Text>("numberOfKeys");
		hud.restart.transform.parent = hud.panel;
		hud.menu.transform.parent = hud.panel;
		hud.quit.transform.parent = hud.panel;

		new GameObject("LevelStart").AddComponent<LevelStart>();
	}

	/// <summary>A joystick's area on the screen, 300 pixels wide, centred at the given point.</summary>
	private static GameObject stick(string name, Vector2 centre)
	{
		// The RectTransform is added in the constructor so GetComponent can return it at once.
		GameObject stick = new GameObject(name, typeof(RectTransform));
		RectTransform rect = stick.GetComponent<RectTransform>();
		rect.position = new Vector3(centre.x, centre.y, 0);
		rect.sizeDelta = new Vector2(300, 300);
		return stick;
	}

	private static T ui<T>(string name) where T : Component
	{
		// Each element is its own root object, named like its field, with a RectTransform and T.
		// Show prints UI lines under these names.
		return new GameObject(name, typeof(RectTransform), typeof(T)).GetComponent<T>();
	}

	private static Texture2D texture(string name)
	{
		// Only the name matters to Show, which prints drawn textures by it, for example "texture
		// goldMarker".
		return new Texture2D(16, 16) { name = name };
	}
}
