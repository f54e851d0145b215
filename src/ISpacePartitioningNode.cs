using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rozhranie pre rozdelenie miestnosti
/// </summary>
public interface ISpacePartitioningNode : IRoomDefinition, IIntervalObject
{
    /// <summary>
    /// Full size of the space this node covers.
    /// </summary>
    float getWidth();
    float getHeight();
    /// <summary>
    /// Vráti pozíciu stredu miestnosti
    /// </summary>
    Vector2 getPosition();
    /// <summary>
    /// Vráti strom alebo rodiča v strome miestností
    /// </summary>
    ISpacePartitioningNode getParent();
    /// <summary>
    /// Vloží ľavý strom do stromu
    /// </summary>
    void setLeft(ISpacePartitioningNode left);
    /// <summary>
    /// vloží praavý strom do stromu
    /// </summary>
    void setRight(ISpacePartitioningNode right);

    /// <summary>
    /// Vložý rodiča do stromu
    /// </summary>
    void setParent(ISpacePartitioningNode parent);

    /// <summary>
    /// Sets both subtrees at once, as setLeft and setRight do separately.
    /// </summary>
    void setChildren(ISpacePartitioningNode left, ISpacePartitioningNode right);

    void setPosition(Vector2 position);

    void setWidth(float width);
    void setHeight(float height);

    /// <summary>
    /// Each side holds at most one hallway container; setting again replaces it.
    /// </summary>
    void setRightHallway(IHallwayContainerSP hallway);

    void setLeftHallway(IHallwayContainerSP hallway);

    void setUpHallway(IHallwayContainerSP hallway);

    void setDownHallway(IHallwayContainerSP hallway);

    IHallwayContainerSP getRightHallway();

    IHallwayContainerSP getLeftHallway();

    IHallwayContainerSP getUpHallway();

    IHallwayContainerSP getDownHallway();

    /// <summary>
    /// Tells along which line this node was split, needed to place its children.
    /// </summary>
    bool isDividedVertically();
    void setDividedVertical(bool vertical);

    /// <summary>
    /// Only leaves become rooms, so non-leaf nodes need no room objects.
    /// </summary>
    bool isLeaf();

    ISpacePartitioningNode getLeft();

    ISpacePartitioningNode getRight();

    /// <summary>
    /// Metóda pirsradzujúca danému uzlu stred miestnosti na aj voči zvislej čiiper vodorovnej čiare
    /// </summary>
    float getMiddlePoint(ISpacePartitioningNode node, bool verticallyDivided);

    /// <summary>
    /// Pridá kľúč do miestnosti
    /// </summary>
    void addKey(int keyID);

    void addHeapOfGold();
    void addPortal();

    /// <summary>
    /// The total gold count is passed so the player knows how much there is to collect.
    /// </summary>
    void addPlayer(int totalNumberOfGold);

    /// <summary>
    /// Vráti najbližší uzol v smere, kde je povolené ísť na najlbližší uzol v požadovanom smere
    /// 
    /// "list" je zoznam všetkých uzlov, ktoré sú v smere, kam chceme ísť
    /// </summary>
    /// <param name="list"></param>
    ISpacePartitioningNode getTheNearestNode(bool verticallyDivided, List<ISpacePartitioningNode> list, int index);

}
