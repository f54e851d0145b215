using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Definuje miestnosť na mape, z argumentov zisťuje pozície stien, dverí a ďalších created
/// </summary>
   public interface IRoomDefinition
    {
        /// <summary>
        /// Rozdelenie miestnosti na steny
        /// Metóda je od vnútra a ak z akejkoľvek strany neexistuje dvere, tak tam bude stena
        /// </summary>
        List<IWallDefinition> getWalls(float hallwayWidth, float wallWidth);
        /// <summary>
        /// Objects placed inside this room, such as keys, gold, portals or the player.
        /// </summary>
        List<IRoomObject> getRoomObjects();

        /// <summary>
        /// Vráti pozície dverí miestnosti
        /// </summary>
        float[] getDoorPositions(float hallwayWidth, float wallWidth);
        IEmptySpaceDefinition getEmptySpace(float wallWidth);

        /// <summary>
        /// Note the parameter order here is wall width first, unlike getWalls and getDoorPositions.
        /// </summary>
        List<IDoorDefinition> getDoors(float wallWidth, float hallwayWidth);

        /// <summary>
        /// The flag lets the caller drop the restriction on where these doors may be placed.
        /// </summary>
        List<IDoorDefinition> getUnlockDoors(float wallWidth, float hallwayWidth, bool placeAnyWhere);

        /// <summary>
        /// Duplicitné zisťovanie šírky miestnosti
        /// </summary>
        float getRoomWidth();

        /// <summary>
        /// Pairs with getRoomWidth; both give the room's own size.
        /// </summary>
        float getRoomHeight();


        /// <summary>
        /// Position of the room in the level, in the same units as width and height.
        /// </summary>
        Vector2 getRoomPosition();

    }
