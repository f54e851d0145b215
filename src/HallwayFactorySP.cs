/*
 * Creates straight and Z-shaped hallway containers between rooms and links each new hallway to the
 * facing sides of the two rooms it joins. Rooms from a vertical split are joined left to right
 * along x. Rooms from a horizontal split are joined from the upper ("left") room's bottom edge to
 * the lower ("right") room's top edge. createHallway uses the straight form when the rooms overlap
 * enough along the split line and the Z form otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallwayFactorySP : IHallwayFactorySP
{
    private float hallwayWidth;
    private float wallWidth;

    public HallwayFactorySP(float wallWidth, float hallwayWidth)
    {
        this.wallWidth = wallWidth;
        this.hallwayWidth = hallwayWidth;
    }

    public StraightHallwayContainerSP createStraightHallway(Vector2 startPosition, Vector2 endPosition, bool vertical)
    {
        return new StraightHallwayContainerSP(startPosition, endPosition, vertical);
    }

    public IHallwayContainerSP createHallway(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical)
    {
        if (isPossibleToCreateStraightHallway(left, right, vertical))
        {
            return createStraightHallway(left, right, vertical);
        }
        else
        {
            return createZHallway(left, right, vertical);
        }
    }

    /// <summary>
    /// The rooms' shared span along the split line must fit a hallway plus a wall on each side.
    /// With wallWidth 1 and hallwayWidth 2, rooms spanning y 0 to 20 and 10 to 30 share 10 to 20,
    /// and 20 - 4 = 16 is at least 10, so a straight hallway fits.
    /// </summary>
    public bool isPossibleToCreateStraightHallway(
        ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical)
    {
        if (vertical)
        {   //vertical = right

            float leftTop = left.getPosition().y + left.getHeight();
            float leftBot = left.getPosition().y;
            float rightTop = right.getPosition().y + right.getHeight();
            float rightBot = right.getPosition().y;
            float intervalEnd = leftTop < rightTop ? leftTop : rightTop;
            float intervalStart = leftBot > rightBot ? leftBot : rightBot;
            return intervalEnd - (2 * wallWidth + hallwayWidth) >= intervalStart;
        }
        else
        {   //horizontal = up

            float rightEnd = right.getPosition().x + right.getWidth();
            float rightStart = right.getPosition().x;
            float leftEnd = left.getPosition().x + left.getWidth();
            float leftStart = left.getPosition().x;
            float intervalEnd = rightEnd < leftEnd ? rightEnd : leftEnd;            // [START---------END]
            float intervalStart = rightStart > leftStart ? rightStart : leftStart;  // [START---------END]
            return intervalEnd - (2 * wallWidth + hallwayWidth) >= intervalStart;
        }
    }

    public IHallwayContainerSP createStraightHallway(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical)
    {
        IHallwayContainerSP newHallway;
        if (vertical)
        {   //vertical = right

            float leftBot = left.getPosition().y;
            float leftTop = left.getPosition().y + left.getHeight();
            float rightBot = right.getPosition().y;
            float rightTop = right.getPosition().y + right.getHeight();
            float intervalEnd = leftTop > rightTop ? rightTop : leftTop;
            float intervalStart = leftBot > rightBot ? leftBot : rightBot;
            // The hallway sits at the middle of the shared span, 15 in the example above, and runs
            // from the left room's right edge to the right room's left edge.
            float connectionPoint = (intervalEnd + intervalStart) / 2;
            newHallway = new StraightHallwayContainerSP(new Vector2(left.getPosition().x + left.getWidth(), connectionPoint)
                , new Vector2(right.getPosition().x, connectionPoint), vertical, left, right);

            left.setRightHallway(newHallway);
            right.setLeftHallway(newHallway);
        }
        else
        {   //horizontal = up

            float leftLeft = left.getPosition().x;
            float leftRight = left.getPosition().x + left.getWidth();
            float rightLeft = right.getPosition().x;
            float rightRight = right.getPosition().x + right.getWidth();

            float intervalEnd = leftRight > rightRight ? rightRight : leftRight;
            float intervalStart = rightLeft > leftLeft ? rightLeft : leftLeft;      // [START---------END]
            float connectionPoint = (intervalStart + intervalEnd) / 2;

            // Runs at one x from the upper room's bottom edge down to the lower room's top edge.
            newHallway = new StraightHallwayContainerSP(new Vector2(connectionPoint, left.getPosition().y)
                , new Vector2(connectionPoint, right.getPosition().y + right.getHeight()), vertical, left, right);
            left.setDownHallway(newHallway);
            right.setUpHallway(newHallway);
        }
        return newHallway;
    }

    /// <summary>
    /// Keeps the end points wallWidth + hallwayWidth / 2 inside the rooms' extents along the split
    /// line.
    /// </summary>
    public IHallwayContainerSP createZHallway(ISpacePartitioningNode left, ISpacePartitioningNode right, bool vertical)
    {
        float posStart, posEnd;
        float wallHalf = hallwayWidth / 2 + wallWidth;
        IHallwayContainerSP newHallway;
        if (vertical)
        {   //vertical = right

            float x1 = left.getPosition().x + left.getWidth();
            float x2 = right.getPosition().x;

            float leftBot = left.getPosition().y;
            float leftTop = left.getPosition().y + left.getHeight();
            float rightBot = right.getPosition().y;
            float rightTop = right.getPosition().y + right.getHeight();
            // If the left room reaches higher, the hallway starts near its bottom and ends near
            // the right room's top; otherwise it starts near its top and ends near the right
            // room's bottom. With wallHalf 2, left y 0 to 10 and right y 20 to 40, the ends are at
            // y 8 and 22.
            if (leftTop > rightTop)
            {
                posStart = leftBot + wallHalf;
                posEnd = rightTop - wallHalf;
            }
            else
            {
                posStart = leftTop - wallHalf;
                posEnd = rightBot + wallHalf;
            }
            newHallway = new ZHallwayContainerSP(new Vector2(x1, posStart), new Vector2(x2, posEnd)
                , vertical, left, right, wallWidth, hallwayWidth);
            // Each room side keeps one hallway reference, and isPossibleToConnect in
            // ConnectRoomStrategy reads these to skip sides already in use.
            left.setRightHallway(newHallway);
            right.setLeftHallway(newHallway);
        }
        else
        {   //horizontal = up
            posStart = left.getPosition().y;
            posEnd = right.getPosition().y + right.getHeight();

            float x1 = right.getPosition().x + right.getWidth();
            float x2 = right.getPosition().x;
            float xLeft1 = left.getPosition().x + left.getWidth();
            float xLeft2 = left.getPosition().x;

            // With left x 0 to 10, right x 20 to 30 and wallHalf 2, the right room reaches further
            // right, so x1 = 8 and x2 = 22.
            if (x1 > xLeft1)
            {   //first left -> then up or down -> then right(to target)
                x1 = xLeft1 - wallHalf;
                x2 = x2 + wallHalf;
            }
            else
            {   // first right -> then up or down -> then left(to target)
                x1 = xLeft2 + wallHalf;
                x2 = right.getPosition().x + right.getWidth() - wallHalf;
            }
            newHallway = new ZHallwayContainerSP(new Vector2(x1, posStart), new Vector2(x2, posEnd)
                , vertical, left, right, wallWidth, hallwayWidth);
            left.setDownHallway(newHallway);
            right.setUpHallway(newHallway);
        }

        return newHallway;
    }

    /// <summary>
    /// The empty container is created first because both interval objects receive it while
    /// computing their end points; init then sets the ends and stores the two objects.
    /// </summary>
    public IHallwayContainerSP createStraightHallway(float connectionPoint, IIntervalObject leftIntervalObject,
        IIntervalObject rightIntervalObject, bool verticallyDivided)
    {
        DebugInfo.normal("CREATE STRAIGHT HALLWAY: connectionPoint: " + connectionPoint + "\n verticallyDivided: " + verticallyDivided
            + "\n leftIntervalObject: " + leftIntervalObject.print() + "\n rightIntervalObject: " + rightIntervalObject.print());
        StraightHallwayContainerSP newStraightHallway =
            new StraightHallwayContainerSP();
        List<IIntervalObject> list = new List<IIntervalObject>(2);
        list.Add(leftIntervalObject);
        list.Add(rightIntervalObject);

        Vector2 startPoint = leftIntervalObject.getConnectionPointLeftSideAndConnect(verticallyDivided, connectionPoint
            , newStraightHallway);
        Vector2 endPoint = rightIntervalObject.getConnectionPointRightSideAndConnect(verticallyDivided, connectionPoint
          , newStraightHallway);
        newStraightHallway.init(startPoint, endPoint, verticallyDivided, list, wallWidth, hallwayWidth);

        return newStraightHallway;
    }
}
