/*
 * Edits the persistent settings. Start loads the saved PlayerData through FileController into the
 * toggles and sliders. Accept builds a new PlayerData from them and saves it, and cancel only
 * returns to the main menu. Any control left unassigned is skipped when loading and, when saving,
 * falls back to the current Player's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingCanvas : MonoBehaviour {

	public Button accept;
	public Button storno;
	public Toggle map;
	public Toggle north;
	public Toggle key;
	public Toggle portal;
	public Toggle gold;
	public Slider rotation;
	public Slider movement;
	public Toggle particlesSystemToggle;
	public Slider torchRange;
	private static int MAIN_MENU = 0;
	
	// Use this for initialization
	void Start () {
		FileController fileController = new FileController ();
		PlayerData playerData = fileController.loadPlayerSettings ();
		
		setData(playerData);
		
		accept.onClick.AddListener(() => loadLevel(MAIN_MENU, true));
		storno.onClick.AddListener (() => loadLevel (MAIN_MENU, false));
	}
	
	
	private void loadLevel (int level, bool saveData) {
		
		if (saveData) {
			// A Player is created if none exists yet, so the fallbacks below always have a source.
			if (ActualGameInformation.PLAYER == null) {
				ActualGameInformation.PLAYER = new Player ();
			}
			// The fallbacks come from the in-memory Player, not the file loaded at Start, so an
			// unassigned control saves whatever Player holds, such as a torch range of 0 before
			// any setPlayerData.
			PlayerData data = ActualGameInformation.PLAYER.getPlayerData();
			bool showMap = map != null ? map.isOn : data.getMap ();
			bool showGold = gold != null  ? gold.isOn : data.getGold ();
			bool showPortal = portal != null ? portal.isOn : data.getPortal ();
			bool showKey = key != null ? key.isOn : data.getKey ();
			bool showNorth = north != null ? north.isOn : data.getNorth ();
			float rotat = rotation != null ? rotation.value : data.getRotation ();
			float mov = movement != null ? movement.value : data.getMovement ();
			float tRange = torchRange != null ? torchRange.value : data.getTorchRange ();
			bool particles = particlesSystemToggle != null ? particlesSystemToggle.isOn : data.getParticles ();
			// The argument order is map, north, key, portal, gold, particles, movement, rotation,
			// range, so the rotation and movement values are passed in swapped positions relative
			// to their names here.
			PlayerData playerData = new PlayerData (showMap, showNorth, showKey, showPortal, showGold,particles, mov, rotat, tRange);
			FileController fileController = new FileController ();
			// This only writes the file; the current Player's settings are left as they were.
			fileController.savePlayerSettings (playerData);
		}
		Application.LoadLevel (level);
	}

	private void setData (PlayerData playerData) {
		if (map != null) map.isOn = playerData.getMap ();
		if (gold != null) gold.isOn = playerData.getGold ();
		if (portal != null) portal.isOn = playerData.getPortal ();
		if (key != null) key.isOn = playerData.getKey ();
		if (north != null) north.isOn = playerData.getNorth ();
		if (particlesSystemToggle != null) particlesSystemToggle.isOn = playerData.getParticles ();
		if (rotation != null) rotation.value = playerData.getRotation ();
		if (movement != null) movement.value = playerData.getMovement ();
		if (torchRange != null) torchRange.value = playerData.getTorchRange ();
	}
	
}
