/// <summary>
/// Sent with touchOnObjectBegan: the player's distance to the touched object, and the result that
/// the object's logic sets and the sender reads.
/// </summary>
public class TouchMessage {

	private float distance;
	private bool result;

	public TouchMessage(float distance) {
		this.distance = distance;
	}

	public float getDistance() {
		return distance;
	}

	public void setResult(bool result) {
		this.result = result;
	}

	public bool getResult() {
		return result;
	}
}
