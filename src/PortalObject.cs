using UnityEngine;

/// <summary>
/// The level's exit; PortalLogic finds it and its TimeCounter by the name "Portal".
/// </summary>
public class PortalObject : IRoomObject {
	private static string PREFAB_PATH = "Prefabs/portal";

	private static GameObject PREFAB_OBJ;

	public GameObject createRoomObject (GameObject parent, out Vector3 size, out float increasePositionY) {
		increasePositionY = 0;
		// Prefab is loaded on first use and cached for the whole run.
		if (PREFAB_OBJ == null) {
			PREFAB_OBJ = (GameObject)Resources.Load (PREFAB_PATH, typeof(GameObject));
		}
		GameObject portal = GameObject.Instantiate (PREFAB_OBJ) as GameObject;
		portal.transform.parent = parent.transform;
		portal.name = "Portal";
		portal.tag = "Portal";
		size = portal.GetComponent<BoxCollider> ().size;
		portal.AddComponent<TimeCounter> ();
		return portal;
	}
}
