/*
 * Stretches the object's y scale by the screen's width-to-height ratio, once at Start; a 1920x1080
 * screen gives about 1.78 times scaleOnRatio.y.
 */
using UnityEngine;

public class GUIAspectRatioScale : MonoBehaviour {
	public Vector2 scaleOnRatio = new Vector2 (1,1);
	private Transform myTrans;
	private float widthHeightRatio;

	// Use this for initialization
	void Start () {
		myTrans = transform;
		SetScale();
	}
	
	void SetScale () {
		widthHeightRatio = (float)Screen.width/ (float)Screen.height;
		myTrans.localScale = new Vector3 (scaleOnRatio.x, widthHeightRatio * scaleOnRatio.y, 1);
	}
}
