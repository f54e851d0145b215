/*
 * Describes one door by floor position, width and yaw, with an optional key ID, and builds it from
 * a prefab loaded once when the class is first used. createDoor sizes the instance so that the
 * rendered door leaf measures length by HEIGHT by WIDTH, then places it and parents it.
 */
using UnityEngine;

public class DoorDefiniton : IDoorDefinition {
	
	private static float WIDTH=0.2f;
	private static float HEIGHT = 2.5f;
	
	private static string PREFAB_PATH = "Prefabs/DoorWithAnimation_with_pivot";
	private static GameObject PREFAB_OBJECT = (GameObject)Resources.Load (PREFAB_PATH, typeof(GameObject));

	private Vector2 position;
	private float rotation;
	
	/// <summary>
	/// The first constructor leaves this at -1, and the value is passed as is to DoorLogic.setKey.
	/// </summary>
	private int keyID=-1;
	private float length=1;

	public DoorDefiniton(Vector2 position, float length , float rotation) {
		this.position = position;
		this.rotation = rotation;
		this.length = length;
	}
	
	public DoorDefiniton(Vector2 position, float length, float rotation, int keyID) {
		this.position = position;
		this.rotation = rotation;
		this.keyID = keyID;
		this.length = length;
	}
	
	public GameObject createDoor (GameObject parent) {
		GameObject door = GameObject.Instantiate(PREFAB_OBJECT) as GameObject;
		door.name="DoorLock";
		Transform panel = door.transform.GetChild(0);
		Transform child = panel.transform.GetChild(0);
		// The leaf is the first child of the first child; its bounds are measured at the prefab's
		// own scale before rescaling.
		Vector3 size =child.GetComponent<Renderer>().bounds.size;
		// Dividing by the measured size makes the result exact: a leaf 2 units wide with length 1
		// gets x scale 0.5.
		door.transform.localScale = new Vector3(length/size.x, HEIGHT/size.y, WIDTH/size.z);
		

		door.transform.position = new Vector3(position.x, 0, position.y);
		// Rotates in place about the vertical axis through the door's own position by rotation
		// degrees.
		door.transform.RotateAround (new Vector3 (position.x, 0, position.y), Vector3.up, rotation);
		
		DoorLogic logic = child.GetComponent<DoorLogic> ();
		logic.setKey(keyID);
		child.transform.tag="InteractionTouchObjects";
		door.transform.parent=parent.transform;
		return door;
	}
}
