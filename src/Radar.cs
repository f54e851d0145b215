/*
 * Draws a circular minimap in the top-right corner. It shows icons for tagged objects within range
 * around the player, and objects outside the circle are pinned to its rim in their direction. The
 * arrays objectTags, Navtexture and distances are matched by index. Only tags listed through
 * setChoosedTags are searched, once, at Start.
 */
using UnityEngine;
using System.Collections.Generic;


public class Radar : MonoBehaviour
{
	Vector2 radarPos;
	
	public Texture2D[] Navtexture;
	
	public string[] objectTags;
	/// <summary>
	/// Range per tag in world units, multiplied by Scale when checked.
	/// </summary>
	public int[] distances;
	
	public Texture2D NavCompass;

	public Texture2D CompassBackground;

	
	
	public float Size = 400;
	
	public bool Show;
	
	public GameObject Player;

	
	
	public float Transparency = 0.5f;

	
	public Vector2 
		
		PositionOffset = new
			
			Vector2(0f,0f);
	public float Scale = 1f;
	private float multiplierScale = 2f;
	
	private List<string> choosedTags;
	private GameObject[][] tagLists;
	private float[] list;
	
	
	
	
	// Use this for initialization
	void Start ()
	{
		// setChoosedTags must run before Start, or no tag lists are built.
		if (choosedTags == null) {
			return;
		}
		
		tagLists = new GameObject[objectTags.Length][];
		
		
		for (int i = 0; i < objectTags.Length; i++) {
			if (choosedTags.Contains(objectTags[i])) {
				// This is a snapshot of objects taken at Start; objects destroyed later compare
				// equal to null and are skipped in DrawNav.
				tagLists [i] = GameObject.FindGameObjectsWithTag (objectTags [i]);
			}
			
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!Player) {
			
			Player = gameObject;
			
			
			
		}
		if(Scale<=0f){
			// A non-positive Scale would break the divisions below, so it is reset to 100.
			Scale=100f;
		}
		
		
		// With Size 400 on a 1920-wide screen, the radar box starts at (1500, 20) and its centre
		// is (1700, 220).
		radarPos = new Vector2 ((Screen.width) - Size - 20, 20);
	}
	
	
	
	
	
	
	
	Vector2 ConvertToNavPosition (Vector3 pos)
	{
		
		
		Vector2 convertedPosition = Vector2.zero;
		
		if (Player) {
			
			convertedPosition.x = radarPos.x + ((pos.x - Player.transform.position.x) * multiplierScale)/ Scale  + Size / 2;
			// World z is negated because GUI y grows downward. With Scale 1 and the player at the
			// origin, an object at x = 10 maps to 1500 + 20 + 200 = 1720.
			convertedPosition.y = radarPos.y + (-(pos.z - Player.transform.position.z) * multiplierScale)/ Scale  + Size / 2;
			
		}
		
		return convertedPosition;
		
	}
	
	void DrawNav (GameObject[] tagLists, Texture2D navtexture, int distance)
	{
		
		if (Player && tagLists != null) {
			
			for (int i = 0; i < tagLists.Length; i++) {
				
				if (tagLists [i] == null) {
					
					continue;
					
				}
				
				
				if (Vector2.Distance (new Vector2 (Player.transform.position.x, Player.transform.position.z), new Vector2 (tagLists [i].transform.position.x, tagLists [i].transform.position.z)) <= distance * Scale) { 
					
					Vector2 pos = ConvertToNavPosition (tagLists [i].transform.position);
					// Icons whose mapped point falls inside the circle of radius Size / 2 are
					// drawn there, and the rest go on the rim.
					if (Vector2.Distance (pos, radarPos + new Vector2 (Size / 2, Size / 2)) < Size / 2) {
						float scaleToDraw = Scale;
						// Textures shrink by Scale but never grow, since the divisor stays at
						// least 1.
						if (scaleToDraw < 1) {
							scaleToDraw = 1;
						}
						GUI.DrawTexture (new Rect (pos.x - navtexture.width / scaleToDraw / 2, pos.y - navtexture.height / scaleToDraw / 2, navtexture.width / scaleToDraw, navtexture.height / scaleToDraw), navtexture);
					} else {
						float scaleToDraw = Scale;
						if (scaleToDraw < 1) {
							scaleToDraw = 1;
						}
						// This angle points from the object to the player. The Sin and Cos of the
						// angle less a quarter turn flip the x direction, so the rim icon sits
						// toward the object, with y again downward.
						float radians = Mathf.Atan2 (Player.transform.position.z - tagLists [i].transform.position.z, Player.transform.position.x - tagLists [i].transform.position.x); 
						
						float rimX = Mathf.Sin (radians - Mathf.PI / 2) * (Size / 2) + radarPos.x + Size / 2; 
						
						
						
						float rimY = Mathf.Cos (radians - Mathf.PI / 2) * (Size / 2) + radarPos.y + Size / 2; 
						
						GUI.DrawTexture (new Rect (rimX - navtexture.width / scaleToDraw / 2, rimY - navtexture.height / scaleToDraw / 2, navtexture.width / scaleToDraw, navtexture.height / scaleToDraw), navtexture);
						
						
					}
					
				}
				
			}
			
		}
		
	}
	
	void OnGUI ()
	{
		if (Show) {
			GUI.color = new Color (1, 1, 1, Transparency);
		
		
		// Turns the GUI by minus the player's yaw around the radar centre, so the map rotates with
		// the player's heading.
		GUIUtility.RotateAroundPivot (-transform.eulerAngles.y, radarPos + new Vector2 (Size / 2, Size / 2));
		for (int i = 0; i < tagLists.Length; i++) {
			DrawNav (tagLists [i], this.Navtexture [i], distances [i]);
			
		}
		
		if (CompassBackground) {
			// The background is drawn after the icons, so it lies over them, softened by the
			// Transparency alpha.
			GUI.DrawTexture(new Rect(radarPos.x,radarPos.y,Size,Size),CompassBackground);
			}
	
		
		// This undoes the rotation, so the compass texture is drawn screen-aligned.
		GUIUtility.RotateAroundPivot (transform.eulerAngles.y, radarPos + new Vector2 (Size / 2, Size / 2));
		if (NavCompass)
			GUI.DrawTexture (new Rect (radarPos.x + Size / 2 - NavCompass.width / 2, radarPos.y + Size / 2 - NavCompass.height / 2, NavCompass.width, NavCompass.height), NavCompass);
		
		

		
		}
	}
	
	public void setChoosedTags(List<string> choosedTags)
	{
		this.choosedTags = choosedTags;
	}
}
