/*
 * Contract for turning a wall definition into a GameObject, with settable height and material
 * path.
 */
using UnityEngine;

public interface IWallMeshFactory
{
    GameObject createWallMesh(IWallDefinition wallDefinition);
    void setPositionY(float positionY);
    void setMaterialPath(string materialPath);

}
