/*
 * Decorates another room factory: after the wrapped factory builds a room, torches are added along
 * the inside of each of its four walls and parented to the room object. For each wall, the room's
 * door position decides whether torches run in one stretch from wall to wall or in two stretches
 * split by the door gap. Each stretch divides its length by the target spacing, truncates that to
 * a count of gaps and spreads the remainder evenly over them. The prefab used is fixed per
 * instance at construction, from the player's particle setting.
 */
using UnityEngine;

public class TorchDecorator : IRoomFactory {
	private static string PREFAB_PATH = "Prefabs/torchWithPivot";
	private static string PREFAB_PATH2 = "Prefabs/torch_w_particles_light";
	/// <summary>
	/// Chosen once in the constructor; a later change to the particle setting or to the static
	/// paths does not reach an existing instance.
	/// </summary>
	private string prefabPath;
	/// <summary>
	/// Static, so every instance shares it; each createRoom replaces it with its own prefab before
	/// any torch of that room is made, and createTorch instantiates whatever is loaded at that
	/// moment.
	/// </summary>
	private static GameObject PREFAB_OBJ;
	private float height;
	private IRoomFactory roomFactory;
	private float wallWidth;
	private float hallwayWidth;
	/// <summary>
	/// Used only for stretches shorter than one spacing: such a stretch gets an extra torch only
	/// when it is longer than twice this value.
	/// </summary>
	private float endDistance;
	/// <summary>
	/// Target gap between neighbouring torches; when a stretch holds at least one full gap, the
	/// real gap is this plus an even share of the remainder.
	/// </summary>
	private float distance;
	private string name = "Torch";
	private bool isCorner;

	public TorchDecorator(float height, IRoomFactory roomFactory, float wallWidth, float hallwayWidth, bool isCorner, float endDistance, float distance) {
		this.height = height;
		this.roomFactory = roomFactory;
		this.hallwayWidth = hallwayWidth;
		this.wallWidth = wallWidth;
		this.distance = distance;
		this.endDistance = endDistance;
		this.isCorner = isCorner;
		// With no player the plain torch prefab is used.
		if (ActualGameInformation.PLAYER != null && ActualGameInformation.PLAYER.isUsingParticles ()) {
			this.prefabPath = PREFAB_PATH2;
		} else {
			this.prefabPath = PREFAB_PATH;
		}

	}

	public override GameObject createRoom (IRoomDefinition room) {
		GameObject roomGO = roomFactory.createRoom (room);
		
		// Loaded by this decorator's own path, so a changed particles setting reaches the next level.
		PREFAB_OBJ = Resources.Load (prefabPath, typeof(GameObject)) as GameObject;

		// Elements 0 to 3 belong to the left, right, up and down walls; each add method treats a
		// value above zero as the door's absolute coordinate along that wall, and zero or below as
		// no door.
		float[] doorPosition = room.getDoorPositions (hallwayWidth, wallWidth);
		addTorchLeftSide (doorPosition [0], room, roomGO);
		addTorchRightSide (doorPosition [1], room, roomGO);
		addTorchUpSide (doorPosition [2], room, roomGO);
		addTorchDownSide (doorPosition [3], room, roomGO);

		return roomGO;
	}

	/// <summary>
	/// The position is in world space after parenting; RotateAround with the pivot at the torch's
	/// own position only turns it about the vertical axis by the given degrees, without moving it.
	/// </summary>
	private GameObject createTorch (Vector3 position, int rotation, GameObject parent) {
		GameObject clone = GameObject.Instantiate (PREFAB_OBJ) as GameObject;
		clone.transform.parent = parent.transform;
		clone.transform.position = position;
		clone.transform.RotateAround (position, Vector3.up, rotation);
		return clone;
	}

	#region torch generating
	/// <summary>
	/// Places torches just inside the left wall, walking along the room's y coordinate, which
	/// becomes world z; the base angle is 90 and the torches at a stretch's ends get 45 or 135.
	/// </summary>
	private void addTorchLeftSide (float doorPosition, IRoomDefinition room, GameObject parent) {

		float destanceToWall;
		float toDoorDistance;
		float fromDoorDistance;
		float offset = 0;
		int numberOfIterations;
		float torchPositionY;
		float torchPositionX = room.getRoomPosition ().x + wallWidth;

		// Door case: one stretch from the door down to the lower wall, then a second from past the
		// hallway gap up to the upper wall.
		if (doorPosition > 0) {
			// door on left side
			//go from start
			fromDoorDistance = wallWidth;
			toDoorDistance = doorPosition - room.getRoomPosition ().y;
			// Equal to doorPosition itself, so the first torch sits at the door's edge.
			torchPositionY = toDoorDistance + room.getRoomPosition ().y;
			// The cast truncates, so a span of 11 with distance 4 gives 2 gaps.
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				// Spreads the remainder over the gaps: with span 11 and distance 4, the remainder
				// 3 gives offset 1.5 and spacing 5.5, and two gaps cover exactly 11.
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			// The span is shorter than one spacing, so the single gap becomes the whole span; a
			// second torch is added only when the span exceeds twice endDistance, otherwise one
			// torch stands at the door.
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}
			}

			// Makes n+1 torches walking down from the door; with the 5.5 spacing they land at the
			// door, 5.5 below it and on the lower wall line.
			for (int i = numberOfIterations; i >= 0; i--) {

				if (numberOfIterations == i) {
					// last torch before door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 45, parent);
				} else if (i == 0) {
					// first torch before door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 45, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 90, parent);
				}
				torchPositionY -= destanceToWall;
			}

			// at doors position
			fromDoorDistance = doorPosition - room.getRoomPosition ().y + hallwayWidth;
			toDoorDistance = room.getRoomHeight () - wallWidth;
			// Starts just past the hallway gap and walks up to the upper wall, with the same
			// spacing rules as the first stretch.
			torchPositionY = fromDoorDistance + room.getRoomPosition ().y;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				// When the count is zero or below this is skipped and offset keeps the first
				// stretch's value, but in that case the spacing is replaced by the whole span just
				// below.
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}

			}
			// Both end torches of this stretch face 135 degrees, the inner ones 90.
			for (int i = 0; i <= numberOfIterations; i++) {

				if (numberOfIterations == i) {
					// last torch to end
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 135, parent);
				} else if (i == 0) {
					// first torch after door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 135, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 90, parent);
				}
				torchPositionY += destanceToWall;
			}
		} else {
			//no door on left side, from start to end
			fromDoorDistance = wallWidth;
			// No door: a single stretch from the upper wall down to the lower one.
			toDoorDistance = room.getRoomHeight () - wallWidth;
			torchPositionY = toDoorDistance + room.getRoomPosition ().y;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			// Walks down from the top: the top torch gets 135, the bottom one 45 and the rest 90;
			// there is no short-span rule here, so a count of zero leaves only the top torch at
			// 135.
			for (int i = numberOfIterations; i >= 0; i--) {

				if (numberOfIterations == i) {
					// last torch before wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 135, parent);
				} else if (i == 0) {
					// first torch after wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 45, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), 90, parent);
				}
				torchPositionY -= destanceToWall;
			}
		}
	}

	/// <summary>
	/// Mirrors the left side just inside the right wall, at room x plus width minus wallWidth, with
	/// every angle negated.
	/// </summary>
	private void addTorchRightSide (float doorPosition, IRoomDefinition room, GameObject parent) {

		float destanceToWall;
		float toDoorDistance;
		float fromDoorDistance;
		float offset = 0;
		int numberOfIterations;
		float torchPositionY;
		float torchPositionX = room.getRoomPosition ().x - wallWidth + room.getRoomWidth ();
		if (doorPosition > 0) {
			// door on right side
			//go from start
			fromDoorDistance = wallWidth;
			toDoorDistance = doorPosition - room.getRoomPosition ().y;
			torchPositionY = toDoorDistance + room.getRoomPosition ().y;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}
			}

			for (int i = numberOfIterations; i >= 0; i--) {

				if (numberOfIterations == i) {
					// last torch before door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -45, parent);
				} else if (i == 0) {
					// first torch before door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -45, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -90, parent);
				}
				torchPositionY -= destanceToWall;
			}

			// at doors position
			fromDoorDistance = doorPosition - room.getRoomPosition ().y + hallwayWidth;
			toDoorDistance = room.getRoomHeight () - wallWidth;
			torchPositionY = fromDoorDistance + room.getRoomPosition ().y;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}

			}
			for (int i = 0; i <= numberOfIterations; i++) {

				if (numberOfIterations == i) {
					// last torch to end
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -135, parent);
				} else if (i == 0) {
					// first torch after door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -135, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -90, parent);
				}
				torchPositionY += destanceToWall;
			}
		} else {
			//no door on right side, from start to end
			fromDoorDistance = wallWidth;
			toDoorDistance = room.getRoomHeight () - wallWidth;
			torchPositionY = toDoorDistance + room.getRoomPosition ().y;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			for (int i = numberOfIterations; i >= 0; i--) {

				if (numberOfIterations == i) {
					// last torch before wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -135, parent);
				} else if (i == 0) {
					// first torch after wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -45, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), -90, parent);
				}
				torchPositionY -= destanceToWall;
			}
		}

	}

	/// <summary>
	/// Places torches just inside the upper wall, walking along x, with base angle 180. The torch
	/// on the door side of each stretch is turned 45 degrees, and no stretch here gets a torch at
	/// its far end.
	/// </summary>
	private void addTorchUpSide (float doorPosition, IRoomDefinition room, GameObject parent) {
		float destanceToWall;
		float toDoorDistance;
		float fromDoorDistance;
		float offset = 0;
		int numberOfIterations;
		float torchPositionX;
		int upRotationCorner = 180;
		int rotationCorner = 45;
		float torchPositionY = room.getRoomPosition ().y + room.getRoomHeight () - wallWidth;
		if (doorPosition > 0) {
			// door on up side
			//go from start
			fromDoorDistance = wallWidth;
			toDoorDistance = doorPosition - room.getRoomPosition ().x;
			torchPositionX = toDoorDistance + room.getRoomPosition ().x;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}
			}

			// Stops before i reaches 0, so only n torches are made and the wall end is left bare;
			// span 11 with distance 4 gives torches at the door and 5.5 before it.
			for (int i = numberOfIterations; i > 0; i--) {

				// The torch at the door turns to 135 degrees, the rest stay at 180.
				if (numberOfIterations == i) {
					// last torch before door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner - rotationCorner, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				}
				torchPositionX -= destanceToWall;
			}

			// at doors position
			fromDoorDistance = doorPosition - room.getRoomPosition ().x + hallwayWidth;
			toDoorDistance = room.getRoomWidth () - wallWidth;
			torchPositionX = fromDoorDistance + room.getRoomPosition ().x;
			// Here the short-span check runs before the offset, so a count raised to 1 feeds the
			// offset, and the spacing below always becomes distance plus offset: span 6, distance
			// 8 and endDistance 2 give count 1, offset 6 and spacing 14, so one torch stands past
			// the door.
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);

			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}
			}
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			// This second check raises the count again only if it is still zero or below after the
			// first one.
			if (numberOfIterations <= 0 && toDoorDistance - fromDoorDistance > 2 * endDistance) {
				numberOfIterations++;
			}
			// Makes n torches from just past the hallway gap; the first is turned to 225 degrees.
			for (int i = 0; i < numberOfIterations; i++) {

				if (i == 0) {
					// first torch after door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner + rotationCorner, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				}
				torchPositionX += destanceToWall;
			}

		} else {
			//no door on up side, from start to end
			fromDoorDistance = wallWidth;
			toDoorDistance = room.getRoomWidth () - wallWidth;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			// Starts one spacing in from the far end, and the loop from n-1 down to 1 makes n-1
			// torches at the inner points only, all facing 180: span 11 with distance 4 gives one
			// torch 5.5 from each end, and a count of 1 or less gives none.
			torchPositionX = toDoorDistance + room.getRoomPosition ().x - destanceToWall;
			for (int i = numberOfIterations - 1; i > 0; i--) {

				if (numberOfIterations == i) {
					// last torch before wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				} else if (i == 0) {
					// first torch after wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				}
				torchPositionX -= destanceToWall;
			}
		}



	}

	/// <summary>
	/// Same placement as the up side, just inside the lower wall with base angle 0: the torch at
	/// the door turns to 45, the first one past the gap to -45.
	/// </summary>
	private void addTorchDownSide (float doorPosition, IRoomDefinition room, GameObject parent) {
		float destanceToWall;
		float toDoorDistance;
		float fromDoorDistance;
		float offset = 0;
		int numberOfIterations;
		float torchPositionX;
		int upRotationCorner = 0;
		int rotationCorner = -45;
		float torchPositionY = room.getRoomPosition ().y + wallWidth;
		if (doorPosition > 0) {
			// door on down side
			//go from start
			fromDoorDistance = wallWidth;
			toDoorDistance = doorPosition - room.getRoomPosition ().x;
			torchPositionX = toDoorDistance + room.getRoomPosition ().x;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}
			}

			// As on the up side, n torches walking back from the door, with the wall end left
			// bare.
			for (int i = numberOfIterations; i > 0; i--) {

				if (numberOfIterations == i) {
					// last torch before door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner - rotationCorner, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				}
				torchPositionX -= destanceToWall;
			}

			// at doors position
			fromDoorDistance = doorPosition - room.getRoomPosition ().x + hallwayWidth;
			toDoorDistance = room.getRoomWidth () - wallWidth;
			torchPositionX = fromDoorDistance + room.getRoomPosition ().x;
			// Unlike the up side, the offset is taken before the short-span check, so a short span
			// keeps the whole span as its single gap; when n becomes 1, one torch stands just past
			// the gap.
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			if (numberOfIterations <= 0) {
				destanceToWall = toDoorDistance - fromDoorDistance;
				if (destanceToWall > 2 * endDistance) {
					numberOfIterations++;
				}
			}
			for (int i = 0; i < numberOfIterations; i++) {

				if (i == 0) {
					// first torch after door
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner + rotationCorner, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				}
				torchPositionX += destanceToWall;
			}

		} else {
			//no door on down side, from start to end
			fromDoorDistance = wallWidth;
			toDoorDistance = room.getRoomWidth () - wallWidth;
			numberOfIterations = (int) ((toDoorDistance - fromDoorDistance) / distance);
			if (numberOfIterations > 0) {
				offset = (toDoorDistance - fromDoorDistance) % distance / numberOfIterations;
			}
			destanceToWall = distance + offset;
			// No door: only the inner points, as on the up side, all facing 0.
			torchPositionX = toDoorDistance + room.getRoomPosition ().x - destanceToWall;
			for (int i = numberOfIterations - 1; i > 0; i--) {

				if (numberOfIterations == i) {
					// last torch before wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				} else if (i == 0) {
					// first torch after wall
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				} else {
					createTorch (new Vector3 (torchPositionX, height, torchPositionY), upRotationCorner, parent);
				}
				torchPositionX -= destanceToWall;
			}
		}



	}
	#endregion

	/// <summary>
	/// Sets the plain torch's path, used with particles off, by decorators constructed afterwards.
	/// </summary>
	public static void setPrefabPath (string path) {
		// Only the plain path changes; the particle path stays fixed, and instances already built
		// keep the path they chose.
		PREFAB_PATH = path;

	}
}
