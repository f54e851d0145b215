/*
 * Splits a rectangular root node breadth first into a binary tree of smaller rectangles and
 * returns it as a SpacePartitioningTree with the per-level node lists and all leaves. Each level's
 * list is pushed onto a stack before its nodes are split, so the deepest level ends up on top. The
 * two children of every split are added next to each other, which ConnectRoomStrategy relies on
 * when pairing siblings. A node becomes a leaf when neither direction leaves room for two children
 * of at least the minimum size.
 */
using System.Collections.Generic;
using UnityEngine;

public class DividePartitioningStrategy : IDividePatitioningStrategy
{
    /// <summary>
    /// Scales both minimum sizes given to the constructor; at 1 they are used as given.
    /// </summary>
    private static int modifier = 1;
    private int minWidth;
    private int minHeight;
    /// <summary>
    /// Shared by every node this instance splits: each vertical split lowers it by 0.2 and each
    /// horizontal split raises it by 0.2. After two vertical splits in a row it is 0.1, so a third
    /// vertical split is less likely.
    /// </summary>
    private float chanceVertical = 0.5f;

    public DividePartitioningStrategy(int minWidth, int minHeight)
    {
        this.minWidth = modifier * minWidth;
        this.minHeight = modifier * minHeight;
    }

    public DividePartitioningStrategy()
        : this(15, 15)
    {
    }

    public ISpacePartitioningTree divideNode(ISpacePartitioningNode node, ILevelPRNG rnd)
    {
        List<ISpacePartitioningNode> leaves;
        var stackList = divideNode(ref node, rnd, out leaves);
        return new SpacePartitioningTree(node, stackList, leaves);
    }

    private Stack<List<ISpacePartitioningNode>> divideNode(
        ref ISpacePartitioningNode node, ILevelPRNG rnd, out List<ISpacePartitioningNode> leaves)
    {
        List<ISpacePartitioningNode> nodeList = new List<ISpacePartitioningNode>();
        List<ISpacePartitioningNode> newList = new List<ISpacePartitioningNode>();
        leaves = new List<ISpacePartitioningNode>();
        nodeList.Add(node);

        ISpacePartitioningNode leftNode, rightNode;
        float dividePoint;
        Stack<List<ISpacePartitioningNode>> stack =
            new Stack<List<ISpacePartitioningNode>>();

        bool canBeDividedVertically = false, canBeDividedHorizontally = false;
        // Stops when a level produces no children; the last list pushed then holds only leaves.
        while (nodeList.Count > 0)
        {
            stack.Push(nodeList);

            for (int i = 0; i < nodeList.Count; i++)
            {
                canBeDividedVertically = false;
                canBeDividedHorizontally = false;

                // The split offset must lie between max(25% of the width, minWidth) and min(75% of
                // the width, width - minWidth). With minWidth 15, a width of 100 gives 25 to 75
                // and a width of 40 gives 15 to 25. A width of 30 gives 15 to 15, so a node splits
                // vertically only when it is wider than twice minWidth.
                var minLeft = nodeList[i].getWidth() * 0.25f > minWidth ? nodeList[i].getWidth() * 0.25f : minWidth;
                var maxLeft = (nodeList[i].getWidth() - minWidth) > nodeList[i].getWidth() * 0.75f
                            ? nodeList[i].getWidth() * 0.75f : nodeList[i].getWidth() - minWidth;

                var minUp = nodeList[i].getHeight() * 0.25f > minHeight ? nodeList[i].getHeight() * 0.25f : minHeight;
                var maxUp = (nodeList[i].getHeight() - minHeight) > nodeList[i].getHeight() * 0.75f
                            ? nodeList[i].getHeight() * 0.75f : nodeList[i].getHeight() - minHeight;
                if (minLeft < maxLeft)
                {   //splitVertical
                    canBeDividedVertically = true;
                }
                if (minUp < maxUp)
                {   //splitHorizontal
                    canBeDividedHorizontally = true;
                }

                if (canBeDividedHorizontally || canBeDividedVertically)
                {
                    // When both directions are possible, a random draw against chanceVertical
                    // chooses; when only one is possible, that one is taken.
                    if ((canBeDividedVertically && (rnd.getRandom(1f) < chanceVertical || !canBeDividedHorizontally)))
                    {
                        chanceVertical -= 0.2f;
                        // The offset is measured from the node's left edge and becomes the width
                        // of the left child.
                        dividePoint = rnd.getRandom(minLeft, maxLeft);
                        leftNode = getLeftNodeDivide(nodeList[i], true, dividePoint);
                        rightNode = getRightNodeDivide(nodeList[i], true, dividePoint);
                        //vertical = right or up
                        nodeList[i].setDividedVertical(true);
                    }
                    else
                    {
                        chanceVertical += 0.2f;

                        // For a horizontal split, the offset becomes the height of the lower
                        // ("right") child at the node's y, and the upper ("left") child takes the
                        // rest.
                        dividePoint = rnd.getRandom(minUp, maxUp);
                        leftNode = getLeftNodeDivide(nodeList[i], false, dividePoint);
                        rightNode = getRightNodeDivide(nodeList[i], false, dividePoint);
                        nodeList[i].setDividedVertical(false);
                    }
                    nodeList[i].setChildren(leftNode, rightNode);

                    newList.Add(leftNode);
                    newList.Add(rightNode);
                }
                else
                {
                    // Leaves can appear on any level, so this list mixes depths, while each such
                    // leaf also stays in its level list next to its sibling.
                    leaves.Add(nodeList[i]);
                }
            }
            nodeList = new List<ISpacePartitioningNode>(newList);
            newList = new List<ISpacePartitioningNode>();

        }

        return stack;
    }

    private ISpacePartitioningNode getLeftNodeDivide(ISpacePartitioningNode node, bool vertical, float dividePosition)
    {
        if (vertical)
        {
            Vector2 vec = node.getPosition();
            return new SpacePartitioningNode(vec, dividePosition, node.getHeight());
        }
        else
        {
            Vector2 vec = new Vector2(node.getPosition().x, node.getPosition().y + dividePosition);
            return new SpacePartitioningNode(vec, node.getWidth(), node.getHeight() - dividePosition);
        }
    }

    private ISpacePartitioningNode getRightNodeDivide(ISpacePartitioningNode node, bool vertical, float dividePosition)
    {
        if (vertical)
        {
            Vector2 vec = new Vector2(node.getPosition().x + dividePosition, node.getPosition().y);
            return new SpacePartitioningNode(vec, node.getWidth() - dividePosition, node.getHeight());
        }
        else
        {
            Vector2 vec = node.getPosition();
            return new SpacePartitioningNode(vec, node.getWidth(), dividePosition);
        }
    }

}
