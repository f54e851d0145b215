/*
 * Toggles a door between its open and close animations when it is touched from closer than five
 * units, either unlocked or while the player holds the matching key, and reports through the touch
 * message whether the touch counted.
 */
using UnityEngine;

public class DoorLogic : MonoBehaviour {

	private static float MAX_DISTANCE = 5.0f;
	public GameObject objectToAnimate;
	private bool animationForward = true;
	public int keyID = -1;

	private void touchOnObjectBegan(TouchMessage tm){
		// The result stays false unless the distance and key checks pass; a passing touch while
		// either clip is still playing reports true but changes nothing.
		tm.setResult (false);
		if (tm.getDistance () < MAX_DISTANCE) {
			if(keyID < 0 || ActualGameInformation.PLAYER.hasKey(keyID)) {
				tm.setResult(true);
				// I don't want to animate the door if the animation is current running
				if(!objectToAnimate.GetComponent<Animation>().IsPlaying("openDoor") && !objectToAnimate.GetComponent<Animation>().IsPlaying("closeDoor")) {
					if(animationForward) {
						objectToAnimate.transform.GetComponent<Animation>().Play("openDoor");
						animationForward = false;
					} else {
						objectToAnimate.transform.GetComponent<Animation>().Play("closeDoor");
						animationForward = true;
					}
				}
			}
		}
	}

	public void setKey(int keyID) {
		this.keyID = keyID;
	}

	public void setObjectToAnimate(GameObject objectToAnimate){
		this.objectToAnimate = objectToAnimate;
	}

	private void touchOnObjectEnded(){
	}
}
