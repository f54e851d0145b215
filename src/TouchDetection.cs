using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An on-screen joystick on a UI object's rectangle. On joyMove it moves the player's
/// CharacterController along the player's facing; with rotation set (joyRotate) it turns the
/// player about the vertical axis, or the camera up and down when player is the camera. The
/// moving stick also takes taps outside every stick: a ray from the main camera through the touch
/// sends the object hit touchOnObjectBegan with the player's distance, and touchOnObjectEnded
/// when the touch ends.
/// </summary>
public class TouchDetection : MonoBehaviour {

	public CharacterController characterController;
	public Transform player;
	public bool rotation;

	private static List<TouchDetection> sticks = new List<TouchDetection> ();
	private RectTransform area;
	private int fingerId = -1;
	private Vector2 stickPosition;
	private Dictionary<int, GameObject> touchedObjects = new Dictionary<int, GameObject> ();

	void Start () {
		area = GetComponent<RectTransform> ();
		sticks.RemoveAll (s => !s);
		sticks.Add (this);
	}

	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			if (touch.phase == TouchPhase.Began && isOnStick (touch.position)) {
				fingerId = touch.fingerId;
			}
			if (touch.fingerId == fingerId) {
				stickPosition = touch.position;
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					fingerId = -1;
				}
			} else if (!rotation) {
				tap (touch);
			}
		}
		if (fingerId >= 0) {
			steer ();
		}
	}

	/// <summary>
	/// The stick's offset from its centre, as a fraction of its half size, moves or turns at the
	/// speeds from the saved settings.
	/// </summary>
	private void steer () {
		float movementSpeed, rotationSpeed;
		ActualGameInformation.PLAYER.getJoystick (out movementSpeed, out rotationSpeed);
		float x = Mathf.Clamp ((stickPosition.x - area.position.x) / (area.sizeDelta.x / 2), -1, 1);
		float y = Mathf.Clamp ((stickPosition.y - area.position.y) / (area.sizeDelta.y / 2), -1, 1);
		if (!rotation) {
			characterController.Move ((player.forward * y + player.right * x) * movementSpeed * Time.deltaTime);
		} else if (player == characterController.transform) {
			player.Rotate (0, x * rotationSpeed * Time.deltaTime, 0);
		} else {
			player.Rotate (-y * rotationSpeed * Time.deltaTime, 0, 0);
		}
	}

	private void tap (Touch touch) {
		if (touch.phase == TouchPhase.Began && !sticks.Exists (s => s && s.isOnStick (touch.position))) {
			RaycastHit hit;
			if (Physics.Raycast (Camera.main.ScreenPointToRay (touch.position), out hit)) {
				TouchMessage message = new TouchMessage (Vector3.Distance (characterController.transform.position, hit.transform.position));
				hit.transform.gameObject.SendMessage ("touchOnObjectBegan", message);
				touchedObjects [touch.fingerId] = hit.transform.gameObject;
				DebugInfo.normal ("touched " + hit.transform.name + ": " + message.getResult ());
			}
		} else if (touch.phase == TouchPhase.Ended && touchedObjects.ContainsKey (touch.fingerId)) {
			GameObject touched = touchedObjects [touch.fingerId];
			touchedObjects.Remove (touch.fingerId);
			if (touched) {
				touched.SendMessage ("touchOnObjectEnded");
			}
		}
	}

	private bool isOnStick (Vector2 position) {
		return Mathf.Abs (position.x - area.position.x) <= area.sizeDelta.x / 2 && Mathf.Abs (position.y - area.position.y) <= area.sizeDelta.y / 2;
	}
}
