/*
 * Wraps a wall mesh factory: createWall has it build the wall object, then parents that object
 * under the given one and renames it to this factory's name. The position and material settings
 * are passed through to the mesh factory.
 */
using UnityEngine;

public class WallFactory : IWallFactory {
	private string name;
	private IWallMeshFactory wmf;
	public WallFactory(string name, IWallMeshFactory wmf, float positionY) {
		this.name = name;
		this.wmf = wmf;
		wmf.setPositionY (positionY);
	}

	public WallFactory(string name, IWallMeshFactory wmf) {
		this.name = name;
		this.wmf = wmf;
	}

	public override GameObject createWall (IWallDefinition wallDefinition, GameObject parent) {
		GameObject wallObject = wmf.createWallMesh (wallDefinition);
		wallObject.transform.parent = parent.transform;
		wallObject.name = name;
		return wallObject;
	}

	public override void setPositionY (float positionY) {
		if (wmf != null) {
			wmf.setPositionY (positionY);
		}
	}


	public override void setMaterialPath (string materialPath) {
		if (wmf != null) {
			wmf.setMaterialPath (materialPath);
		}
	}
}
