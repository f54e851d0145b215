/*
 * A room object that carries a key ID. It instantiates the key prefab, loaded on first use, and
 * hands the ID to a KeyLogic component.
 */
using UnityEngine;

public partial class KeyObject : IKeyContainer, IRoomObject {


	private static string PREFAB_PATH = "Prefabs/key_scaled";
	private static GameObject PREFAB_OBJ;
	private int keyID;

	public KeyObject(int keyID) {
		this.keyID = keyID;
	}

	public GameObject createRoomObject (GameObject parent, out Vector3 size, out float increasePositionY) {
		increasePositionY=0;
		if (PREFAB_OBJ == null) {
			PREFAB_OBJ = (GameObject)Resources.Load (PREFAB_PATH, typeof(GameObject));
		}
		GameObject key = GameObject.Instantiate(PREFAB_OBJ) as GameObject;
		key.transform.parent = parent.transform;
		key.name="Key";
		// The "Key" tag matches the target name Player.getShow adds for the radar.
		key.tag="Key";
		size = key.GetComponent<BoxCollider> ().size;
		KeyLogic logic = key.AddComponent<KeyLogic>();
		logic.setKeyID (keyID);
		return key;
	}
	
	
	public int getKeyID () {
		return keyID;
	}
}
