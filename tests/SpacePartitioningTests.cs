/*
 * Checks the interval unions used for space partitioning, and how a Z corridor's wall intervals
 * are cut when a straight side corridor crosses it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpacePartitioningTests : Level
{
	[Fact]
	public void CuttingAUnionKeepsItsPiecesInOrderAndLeavesTheGivenListAlone()
	{
		List<IntervalSP> parts = new List<IntervalSP> { new IntervalSP(0, 2), new IntervalSP(4, 6), new IntervalSP(8, 10) };
		IIntervalSP rest = new ComplexIntervalSP(parts).removeInterval(4.5f, 5);
		// Removing 4.5 to 5 from [4,6] splits it into [4,4.5] and [5,6], giving starts 0, 4, 5 and
		// 8.
		Assert.Equal(new float[] { 0, 4, 5, 8 }, rest.getIntervals().Select(i => i.getStart()));
		Assert.Equal(10, rest.getEnd());
		// The caller's list still holds three parts after the cut.
		Assert.Equal(3, parts.Count);
	}

	[Fact]
	public void AUnionIsEmptyOnlyWhenAllItsPartsAre()
	{
		Assert.False(new ComplexIntervalSP(0, 5).isEmpty());
		Assert.True(new ComplexIntervalSP(new List<IntervalSP> { new IntervalSP() }).isEmpty());
	}

	[Fact]
	public void AZCorridorWithASideCorridorCutsItsWallsAtTheMiddlePiece()
	{
		ZHallwayContainerSP z = new ZHallwayContainerSP(new Vector2(0, 0), new Vector2(10, 6), false, null, null, 1, 2);
		z.addIntersectionHallway(new HallwayFactorySP(1, 2).createStraightHallway(new Vector2(5, 3), new Vector2(5, 10), false));
		Assert.Equal(1, z.getWallIntervals(1, 2, false, false).getStart());
	}
}
