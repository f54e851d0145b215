/*
 * Places one heap of gold worth one coin under a parent and counts it into the player's total
 * gold. The prefab is loaded on first use and then reused.
 */
using UnityEngine;

public class GoldObject : IRoomObject
{
	private static string PREFAB_PATH = "Prefabs/mediumheap_scaled";
	
	private static GameObject PREFAB_OBJ;
	
	private int number;
	
	public GoldObject () {
		number = 1;

	}
	
	public GameObject createRoomObject (GameObject parent, out Vector3 size, out float increasePositionY) {
		increasePositionY=0;
		if (PREFAB_OBJ == null) {
			PREFAB_OBJ = (GameObject)Resources.Load (PREFAB_PATH, typeof(GameObject));
		}
		GameObject gold =  GameObject.Instantiate(PREFAB_OBJ) as GameObject;
		gold.transform.parent = parent.transform;
		gold.name="Gold";
		// This is the collider's local size, not scaled by the transform.
		size = gold.GetComponent<BoxCollider> ().size;
		HeapOfGoldLogic logic =  gold.AddComponent<HeapOfGoldLogic>();
		logic.setNumberOfGold (number);
		if (ActualGameInformation.PLAYER == null) {
			ActualGameInformation.PLAYER = new Player();
		}
		// Every heap created adds to the total, which the HUD and the rating form read as the
		// maximum gold.
		ActualGameInformation.PLAYER.addTotalGold (number);
		return gold;
	}

}
