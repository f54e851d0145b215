/*
 * A serializable record of the player's settings: radar flags, particles, joystick speeds and
 * torch range. It is the form that Player and the settings screen exchange. The parameterless
 * constructor sets the defaults used when nothing is saved.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerData {

	private bool showKey;
	private bool showPortal;
	private bool showGold;
	/// <summary>
	/// These initializers run first, but each constructor assigns every field anyway.
	/// </summary>
	private bool showMap = true;
	private bool showNorth = true;
	private bool particles = true;
	private float joystickMovement;
	private float joystickRotation;
	private float torchRange;
	
	public PlayerData(bool showMap,bool showNorth, bool showKey, bool showPortal, bool showGold, bool particles, float joystickMovement, float joystickRotation, float torchRange) {
		this.showGold = showGold;
		this.showMap = showMap;
		this.showKey = showKey;
		this.showNorth = showNorth;
		this.showPortal = showPortal;
		this.joystickMovement = joystickMovement;
		this.joystickRotation = joystickRotation;
		this.torchRange = torchRange;
		this.particles = particles;
	}
	
	public PlayerData() {
		this.showGold = false;
		this.showMap = true;
		this.showKey = false;
		this.showNorth = true;
		this.showPortal = false;
		// The default movement is 3.5, whereas a new Player starts with 4.
		this.joystickMovement = 3.5f;
		this.joystickRotation = 90;
		this.torchRange = 7f;
		this.particles = true;
	}
	
	/// <summary>
	/// The out order is map, key, portal, north, gold, particles, which is not the constructor's
	/// order.
	/// </summary>
	public void getShow(out bool map, out bool key, out bool portal, out bool north, out bool gold,out bool particles){
		map = showMap;
		key = showKey;
		portal = showPortal;
		north = showNorth;
		gold = showGold;
		particles = this.particles;
	}
	
	public void getJoystick(out float joystickMovement, out float joystickRotation) {
		joystickMovement = this.joystickMovement;
		joystickRotation = this.joystickRotation;
	}
	
	public float getTorchRange() {
		return torchRange;
	}
	
	public bool getMap() {
		return showMap;
	}
	
	public bool getNorth() {
		return showNorth;
	}
	
	public bool getGold() {
		return showGold;
	}
	
	public bool getPortal() {
		return showPortal;
	}
	
	public bool getKey() {
		return showKey;
	}
	
	public float getMovement() {
		return joystickMovement;
	}
	
	public float getRotation() {
		return joystickRotation;
	} 
	public bool getParticles() {
		return particles;
	} 
	
}
