using UnityEngine;

/// <summary>
/// Puts the scene's existing player into the start room instead of building a new one.
/// </summary>
public class PlayerObject : IRoomObject {
	// The level's gold count is not kept: each heap adds itself to the player's total when it is built.
	public PlayerObject(int totalNumberOfGold) {
	}

	public GameObject createRoomObject (GameObject parent, out Vector3 size, out float increasePositionY) {
		GameObject player = GameObject.Find ("Player");
		// The player keeps its height above the floor wherever it is placed.
		increasePositionY = player.transform.position.y;
		player.transform.position = parent.transform.position;
		CharacterController controller = player.GetComponent<CharacterController> ();
		size = new Vector3 (controller.radius * 2, controller.height, controller.radius * 2);
		return player;
	}
}
