/*
 * Holds one player's run state (collected gold, total gold placed, held keys) alongside display
 * and control settings. The settings move to and from PlayerData as a whole. getShow(out List)
 * turns the show flags into the tag names the radar should track.
 */
using System;
using System.Collections.Generic;

public class Player
{
	private int gold;
	/// <summary>
	/// This is raised by each GoldObject as it is created, not by pickups.
	/// </summary>
	private int totalNumberOfGold;
	private int numberOfKeys;
	private List<int> keys;
	private float torchRange;
	private bool showKey;
	private bool showPortal;
	private bool showGold;
	private bool particles=true;
	private bool showMap = true;
	private bool showNorth = true;
	private float joystickMovement = 4;
	private float joystickRotation = 90;
	public Player() {
		totalNumberOfGold = 0;
	}
	
	/// <summary>
	/// The key list exists only after the first addKey, so the null check keeps hasKey false before
	/// then.
	/// </summary>
	public bool hasKey(int keyID) {
		return keys != null && keys.Contains(keyID);
	}
	
	public void addKey(int keyID) {
		if (keys == null) {
			keys = new List<int>();
		}
		keys.Add(keyID);
		// Counts each call, so adding the same ID twice counts as two keys.
		numberOfKeys++;
	}
	
	public void addGold(int numberOfGold) {
		gold = gold+numberOfGold;
	}
	
	public void addTotalGold(int numberOfGold) {
		totalNumberOfGold = totalNumberOfGold+numberOfGold;
	}
	
	public void clearGold() {
		gold = 0;
	}
	
	public void clearTotalGold() {
		totalNumberOfGold = 0;
	}
	
	public void clearKeys() {
		keys = null;
		numberOfKeys = 0;
	}
	
	public int getGold() {
		return gold;
	}
	
	public int getTotalNumberOfGolds() {
		return totalNumberOfGold;
	}
	
	public int getNumberOfkeys() {
		return numberOfKeys;
	}
	
	public void setShow(bool map, bool key, bool portal, bool north, bool gold) {
		showMap = map;
		showPortal = portal;
		showKey = key;
		showNorth = north;
		showGold = gold;
	}
	
	public void getShow(out bool map, out bool key, out bool portal, out bool north, out bool gold) {
		map = showMap;
		key = showKey;
		portal = showPortal;
		north = showNorth;
		gold = showGold;	
	}
	
	public bool getMap() {
		return showMap;
	}
	
	public bool getShow(out List<string> targets) {
		targets = new List<string>();
		// When the map is off, no list is returned and the caller gets false.
		if (!showMap) {
			targets = null;
			return false;
		}
		// The names are added in the fixed order Gold, Key, North, Portal; all show flags but
		// showMap and showNorth start false.
		if (showGold) targets.Add("Gold");
		if (showKey) targets.Add("Key");
		if (showNorth) targets.Add("North");
		if (showPortal) targets.Add("Portal");
		
		return true;
		
	}
	

	
	public void setJoystick(float joystickMovement, float joystickRotation) {
		this.joystickMovement = joystickMovement;
		this.joystickRotation = joystickRotation;
	}
	
	public void getJoystick(out float joystickMovement, out float joystickRotation) {
		joystickMovement = this.joystickMovement;
		joystickRotation = this.joystickRotation;
	}
	
	public PlayerData getPlayerData() {
		// PlayerData takes its flags in the order map, north, key, portal, gold, which differs
		// from the getShow order.
		return new PlayerData(showMap,showNorth, showKey, showPortal, showGold, particles, joystickMovement, joystickRotation, torchRange);
	}
	
	public void setPlayerData(PlayerData playerData) {
		// This overwrites all settings, including torchRange, which is 0 until this runs.
		playerData.getShow(out showMap, out showKey, out showPortal, out showNorth, out showGold,out particles);
		playerData.getJoystick(out joystickMovement, out joystickRotation);
		torchRange = playerData.getTorchRange();
	}
	
	public float getTorchRange() {
		return torchRange;
	}
	
	public bool isUsingParticles() {
		return particles;
	}
}
