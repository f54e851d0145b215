using UnityEngine;

/// <summary>
/// Builds wall objects from wall definitions; the setters apply to the walls built afterwards.
/// </summary>
public abstract class IWallFactory {
	public abstract GameObject createWall (IWallDefinition wallDefinition, GameObject parent);

	public abstract void setPositionY (float positionY);

	public abstract void setMaterialPath (string materialPath);
}
