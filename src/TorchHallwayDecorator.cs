using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Adds torches to the inner sides of the walls of the hallway just built by the wrapped factory.
/// </summary>
public class TorchHallwayDecorator : IHallwayFactory {
	private static string PREFAB_PATH = "Prefabs/torchWithPivot";
	private static string PREFAB_PATH2 = "Prefabs/torch_w_particles_light";
	private string prefabPath;
	private GameObject prefabObject;
	private float height;
	private IHallwayFactory hallwayFactory;
	private float wallWidth;
	private float hallwayWidth;
	private float endDistance;
	private float distance;
	private string name = "TorchHallway";
	private bool isCorner;

	public TorchHallwayDecorator(float height, IHallwayFactory hallwayFactory,float wallWidth, float hallwayWidth, bool isCorner, float endDistance, float distance) {
		this.height = height;
		this.hallwayFactory = hallwayFactory;
		this.hallwayWidth = hallwayWidth;
		this.wallWidth = wallWidth;
		this.distance = distance;
		this.endDistance = endDistance;
		this.isCorner = isCorner;
		if (ActualGameInformation.PLAYER != null && ActualGameInformation.PLAYER.isUsingParticles()) {
			this.prefabPath = PREFAB_PATH2;
		} else {
			this.prefabPath = PREFAB_PATH;
		}
	}

	public override GameObject createHallway (IHallwayDefinition hallway) {

		GameObject hallwayGO = hallwayFactory.createHallway (hallway);
		
		// The prefab is cached per instance, unlike the room decorator which shares one static
		// copy.
		if(prefabObject == null) {
			prefabObject = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
		}

		// Relies on the wrapped factory having just filled this static list, so it must be read
		// right after createHallway and before any other hallway is built.
		List<IWallDefinition> walls = IHallwayFactory.getLastHallwayWalls();
		for(int i = 0; i < walls.Count; i ++) {
			foreach(IWallDefinition.Side item in walls[i].isInnerWalls()) {
				switch(item) {
				case IWallDefinition.Side.Left:
					placeTorchLeftRight(walls[i], hallwayGO, -90, walls[i].getPosition().x);
					break;
				case IWallDefinition.Side.Right:
					// Right and up sides sit on the far edge of the wall box, so the width or
					// height is added to its corner position.
					placeTorchLeftRight(walls[i], hallwayGO, 90, walls[i].getPosition().x + walls[i].getWidth());
					break;
				case IWallDefinition.Side.Up:
					placeTorchUpDown(walls[i], hallwayGO, 0, walls[i].getPosition().y + walls[i].getHeight());
					break;
				case IWallDefinition.Side.Down:
					placeTorchUpDown(walls[i], hallwayGO, 180, walls[i].getPosition().y);
					break;
				} 
			}
		}




		return hallwayGO;
	}

	private GameObject createTorch (Vector3 position, int rotation, GameObject parent) {
		GameObject clone = GameObject.Instantiate (prefabObject) as GameObject;
		clone.transform.parent = parent.transform;
		clone.transform.position = position;

		clone.transform.RotateAround (position, Vector3.up, rotation);
		return clone;
	}

	private void placeTorchLeftRight (IWallDefinition wall, GameObject parent,int rotation, float positionX) {

		/// from start + endDistance (or after the door)
		/// to the end of the wall position - endDistance (or before the door)
		/// - on start position set the torch
		/// - in the loop increase the position until end

		float hallwayDefaultStartPosition = wall.getDefaultStartPosition ().y;
		float hallwayDefaultEndPosition = wall.getDefaultEndPosition ().y;


		// The hallway may run in either direction; sorting the two ends keeps start below end for
		// the door checks that follow.
		if(hallwayDefaultStartPosition > hallwayDefaultEndPosition) {
			// swap the default values
			float temp = hallwayDefaultStartPosition;
			hallwayDefaultStartPosition = hallwayDefaultEndPosition;
			hallwayDefaultEndPosition = temp;
		}


		/// the part of the wall outside the start and the end of the hallway is a door

		//default start position is the default
		float torchPositionStart = wall.getPosition().y + endDistance;
		//default last position is the default
		float torchPositionEnd = wall.getPosition().y - endDistance + wall.getHeight();

		// A wall reaching past the hallway end is treated as having an opening there, so torches
		// begin one hallway width plus endDistance beyond it.
		if(wall.getPosition().y < hallwayDefaultStartPosition) {
			// the door is at the start of the wall
			torchPositionStart = hallwayDefaultStartPosition + endDistance + hallwayWidth;
		}
		if(wall.getPosition().y + wall.getHeight() > hallwayDefaultEndPosition) {
			torchPositionEnd = hallwayDefaultEndPosition - endDistance;
		}

		// Rounded down, so a negative span (end before start) places no torch in the loop below.
		int numberOfIterations = (int) System.Math.Floor ((torchPositionEnd - torchPositionStart) / distance);
		float offset = 0;
		if (numberOfIterations > 0) {
			offset = (torchPositionEnd - torchPositionStart) % distance / numberOfIterations;
		}
		float destanceToWall = distance + offset; 

		// Places numberOfIterations + 1 torches, from the start position through the end.
		for (int i = 0; i <= numberOfIterations; i++) {

			createTorch (new Vector3 (positionX, height, torchPositionStart), rotation, parent);
			torchPositionStart += destanceToWall;
		}



	}

	private void placeTorchUpDown (IWallDefinition wall, GameObject parent,int rotation, float positionY) {
		float hallwayDefaultStartPosition = wall.getDefaultStartPosition ().x;
		float hallwayDefaultEndPosition = wall.getDefaultEndPosition ().x;


		//set the default positions of left and right
		if(hallwayDefaultStartPosition > hallwayDefaultEndPosition) {
			// swap the default values
			float temp = hallwayDefaultStartPosition;
			hallwayDefaultStartPosition = hallwayDefaultEndPosition;
			hallwayDefaultEndPosition = temp;
		}


		/// the part of the wall outside the start and the end of the hallway is a door

		//default start position is the default
		float torchPositionStart = wall.getPosition().x + endDistance;
		//default last position is the default
		float torchPositionEnd = wall.getPosition().x - endDistance + wall.getWidth();

		if(wall.getPosition().x < hallwayDefaultStartPosition) {
			// the door is at the start of the wall
			torchPositionStart = hallwayDefaultStartPosition + endDistance + hallwayWidth;
		}
		if(wall.getPosition().x + wall.getWidth() > hallwayDefaultEndPosition) {
			torchPositionEnd = hallwayDefaultEndPosition - endDistance;
		}

		int numberOfIterations = (int) System.Math.Floor ((torchPositionEnd - torchPositionStart) / distance);
		float offset = 0;
		if (numberOfIterations > 0) {
			offset = (torchPositionEnd - torchPositionStart) % distance / numberOfIterations;
		}
		float destanceToWall = distance + offset;

		for (int i = 0; i <= numberOfIterations; i++) {

			createTorch (new Vector3 (torchPositionStart, height, positionY), rotation, parent);
			torchPositionStart += destanceToWall;
		}

	}
}
