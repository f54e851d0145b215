/*
 * Chains several hallway segments into one composite hallway whose ends stand in for the whole:
 * the left room, start direction and start point come from the first segment, and the right room,
 * end direction and end point come from the last. Walls and straight pieces are gathered segment
 * by segment in list order. Each segment is told the directions of its neighbours, which
 * DownDirection uses to shape the corners. Every end query indexes 0 or Count-1, so the segment
 * list must hold at least one entry, since both indexes throw on an empty List.
 */
using UnityEngine;
using System.Collections.Generic;
using modernhall;
using System;

public class ComplexHallwayContainer : IHallwayDefinition, IHallwayContainer
{
	/// <summary>
	/// Held by reference from the constructor, not copied, so connectHallway also grows the
	/// caller's list.
	/// </summary>
	List<IHallwayContainer> hallways;
	/// <summary>
	/// Counts addNewDoor calls from zero; nothing else in this class changes it.
	/// </summary>
	int numberOfDoors;

	public ComplexHallwayContainer(List<IHallwayContainer> hallways){
		this.hallways = hallways;
	}

	/// <summary>
	/// Appending makes the new segment the last one, so it now supplies the right room, end
	/// direction and end point; returns this so calls can be chained.
	/// </summary>
	public IHallwayContainer connectHallway(IHallwayContainer hallwayToConnect)
	{
		this.hallways.Add(hallwayToConnect);
		return this;
	}

	public void destroy()
	{
		for (int i = 0; i < hallways.Count; i++)
			hallways[i].destroy();
	}

	public IRoomContainer getLeftRoom()
	{
		return hallways[0].getLeftRoom();
	}

	public IRoomContainer getRightRoom()
	{
		return hallways[hallways.Count-1].getRightRoom();
	}

	/// <summary>
	/// Rooms are compared by reference with the two end rooms; a room at neither end logs an error
	/// and yields null.
	/// </summary>
	public IRoomContainer getOppositeRoom(IRoomContainer actualRoom)
	{
		
		if (actualRoom == getLeftRoom())
			return getRightRoom();
		if (actualRoom == getRightRoom())
			return getLeftRoom();
		DebugInfo.error("ComplexHallwayContainer GetOppositeRoom NO RESULT");
		return null;
	}

	/// <summary>
	/// From the left room the far end is the last segment, so that segment's end direction comes
	/// back; from the right room, the first segment's start direction comes back.
	/// </summary>
	public IDirection getOppositeDirection(IRoomContainer actualRoom)
	{
		if (actualRoom == getLeftRoom())
			return getEndDirection();
		if (actualRoom == getRightRoom())
			return getStartDirection();
		DebugInfo.error("ComplexHallwayContainer GetOppositeRoom NO RESULT");
		return null;
	}

	public IDirection getStartDirection()
	{
		return hallways[0].getStartDirection();
	}

	public IDirection getEndDirection()
	{
		return hallways[hallways.Count-1].getEndDirection();
	}

	/// <summary>
	/// Each segment adds its own straight pieces, so nested composites are flattened in order.
	/// </summary>
	public List<StraightHallwayContainer> getStraightHallways()
	{
		List<StraightHallwayContainer> straightHallways = new List<StraightHallwayContainer>();
		for (int i = 0; i < hallways.Count; i++)
		{
			straightHallways.AddRange(hallways[i].getStraightHallways());
		}
		return straightHallways;
	}

	public void setLeftRoom(IRoomContainer leftRoom)
	{
		hallways[0].setLeftRoom(leftRoom);
	}

	public void setRightRoom(IRoomContainer rightRoom)
	{
		hallways[hallways.Count-1].setRightRoom(rightRoom);
	}

	public Vector2Int getDoorPosition(IRoomContainer room, int wallWidth)
	{
		if (getLeftRoom() == room)
			return hallways[0].getDoorPosition(room, wallWidth);
		else if (getRightRoom() == room)
			return hallways[hallways.Count-1].getDoorPosition(room, wallWidth);
		DebugInfo.error("ERROR getDoorPosition NOT FOUND");
		return null;
	}

	public List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth)
	{
		return null;
	}

	public List<IWallDefinition> getWalls()
	{
		return getWalls(null, null);
	}

	/// <summary>
	/// Both parameters are overwritten for every segment, so values passed in are ignored. With
	/// segments A, B, C: A gets (null, B's start), B gets (A's end, C's start), C gets (B's end,
	/// null).
	/// </summary>
	public List<IWallDefinition> getWalls(IDirection lastDirection, IDirection nextDirection)
	{
		List<IWallDefinition> walls= new List<IWallDefinition>();

		string lastDirectionInfo = string.Empty;
		string nextDirectionInfo = string.Empty;

        ///DEBUG
        Debug.LogWarning("hallways.COUNT: " + hallways.Count);
        for(int i = 0; i < hallways.Count; i++)
		{
			if (i-1 >= 0)
				lastDirection = hallways[i-1].getEndDirection();
			else
				lastDirection = null;

			if (i + 1 < hallways.Count)
				nextDirection = hallways[i+1].getStartDirection();
			else
				nextDirection = null;

			if (lastDirection != null)
				lastDirectionInfo = lastDirection.GetType() + ", ";
			else
				lastDirectionInfo = "null" + ", ";
			
			if (nextDirection != null)
				nextDirectionInfo = nextDirection.GetType() + ", ";
			else
				nextDirectionInfo = "null" + ", ";

            ///DEBUG
            Debug.LogWarning("ACTUAL DIRECTION: " + hallways[i].getStartDirection());
			Debug.LogWarning("lastDirections: " + lastDirectionInfo);
			Debug.LogWarning("nextDirections: " + nextDirectionInfo);
			Debug.LogWarning("**************************");
			
			walls.AddRange(hallways[i].getWalls(lastDirection, nextDirection));
		}
		Debug.LogWarning("-----------------------------------");
		return walls;
	}

	/// <summary>
	/// Any room other than the first segment's left room, even one not attached here, gets the last
	/// segment's end point.
	/// </summary>
	public Vector2 getDoorPositionByRoom(IRoomContainer room)
	{
		return ((room == hallways[0].getLeftRoom())?hallways[0].getStartPoint():hallways[hallways.Count-1].getEndPoint());
	}

	public Vector2Int getStartPoint()
	{
		return hallways[0].getStartPoint();
	}

	public Vector2Int getEndPoint()
	{
		return hallways[hallways.Count-1].getEndPoint();
	}

	public bool isVerticalEnd()
	{
		return hallways[hallways.Count-1].isVerticalEnd();
	}

	public bool isVerticalStart()
	{
		return hallways[0].isVerticalEnd();
	}

	public List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth)
	{
		return null;
	}

	public int getNumberOfDoors()
	{
		return numberOfDoors;
	}

	public void addNewDoor()
	{
		numberOfDoors++;
	}

	public IEnumerable<IHallwayDefinition> getSHallwayDefinitions(){
		// Returns the list itself, through the covariance of IEnumerable.
		return hallways;
	}

	public Vector2 getStartLeftPosition()
	{
		return Vector2.zero;
	}

	public Vector2 getEndLeftPosition()
	{
		return Vector2.zero;
	}

	public Vector2 getStartRightPosition()
	{
		return Vector2.zero;
	}

	public Vector2 getEndRightPosition()
	{
		return Vector2.zero;
	}

	public bool isVertical(){
		return false;
	}

	public int[] getDoorLeftPositions(float hallwayWidth, float wallWidth)
	{
		return null;
	}

	public int[] getDoorRightPositions(float hallwayWidth, float wallWidth)
	{
		return null;
	}

	public Vector2 getStartPosition(){
		return getStartPoint();
	}
	public Vector2 getEndPosition(){
		return getEndPoint();
	}

}
