/*
 * Gives the player its key on the first touch from closer than five units, then destroys itself;
 * touches after pickup also report true.
 */
using UnityEngine;

public class KeyLogic : MonoBehaviour{ 
	
	public int keyID;
	private static float maxDistance = 5.0f;
	private bool isAdded = false;
	
	
	private void touchOnObjectBegan(TouchMessage tm){
		if(tm.getDistance() < maxDistance && !isAdded) { 
			ActualGameInformation.PLAYER.addKey(keyID);
			isAdded = true;
			tm.setResult(true);

			Destroy (gameObject);

		} else {
			tm.setResult(isAdded);
		}
	}
	
	private void touchOnObjectEnded(){

	}
	
	public void setKeyID(int keyID){
		this.keyID = keyID;
	}
}
