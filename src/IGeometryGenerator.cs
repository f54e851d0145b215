using System.Collections.Generic;

/// <summary>
/// Turns a laid-out grid into room sizes, room positions and hallway ends.
/// </summary>
public interface IGeometryGenerator
{
    void constructRoomGeometry(ref IActivityVertex[][] grid2D, ref List<IhallwayGB> hallways);
}
