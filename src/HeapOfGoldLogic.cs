/*
 * Adds its gold to the player on the first touch from closer than five units, then destroys
 * itself; touches after pickup also report true, earlier distant ones false.
 */
using UnityEngine;

public class HeapOfGoldLogic : MonoBehaviour {

	private static float MAX_DISTANCE = 5.0f;
	private int numberOfGold;
	private bool isAdded = false;

	private void touchOnObjectBegan(TouchMessage tm){
		if (tm.getDistance () < MAX_DISTANCE && !isAdded) {
			ActualGameInformation.PLAYER.addGold (numberOfGold); 
			isAdded = true;
			tm.setResult(true);
			Destroy(gameObject);
		} else {
			tm.setResult(isAdded);
		}
	}

	private void touchOnObjectEnded(){
	}
	
	public void setNumberOfGold(int gold){
		this.numberOfGold = gold;
	}
}
