/*
 * Answers the agent's decisions from fixed counts and chance thresholds, each chance compared with
 * a fresh rnd.getRandom(1) draw. The first constructor keeps the default chances; the second sets
 * all of them except the decrease step. canMoveExistingRoom changes state, lowering its chance on
 * every call.
 */
using UnityEngine;

public class BasicInteligence : IIntelligence {

    int possibleHallwaysFromRoom;
    int possibleHallwaysFromHallway;

    /// <summary>
    /// Default chances; e.g. a key is placed when the draw is below 0.1.
    /// </summary>
    float chanceConnectToOtherRoom = 1f;
    float chancePlaceKey = 0.1f;
    float chancePlaceGold = 0.5f;
    float chancePlaceDoor = 0.2f;

    float chanceMoveExistingRoom = 0.7f;
    float decreaseChanceExistingRoom = 0.2f;

    int maxNumberOfLockInCycle;

    ILevelPRNG rnd;

    public BasicInteligence(int possibleHallwaysFromRoom, int possibleHallwaysFromHallway,int maxNumberOfLockInCycle,ILevelPRNG rnd) {
        this.possibleHallwaysFromRoom = possibleHallwaysFromRoom;
        this.possibleHallwaysFromHallway = possibleHallwaysFromHallway;
        this.rnd = rnd;
        this.maxNumberOfLockInCycle = maxNumberOfLockInCycle;
    }

    public BasicInteligence(int possibleHallwaysFromRoom, int possibleHallwaysFromHallway, int maxNumberOfLockInCycle, ILevelPRNG rnd,float chancePlaceKey,float chancePlaceGold,  float chancePlaceDoor, float chanceConnectToOtherRoom,float chanceMoveExistingRoom) {
        this.possibleHallwaysFromRoom = possibleHallwaysFromRoom;
        this.possibleHallwaysFromHallway = possibleHallwaysFromHallway;
        this.rnd = rnd;
        this.maxNumberOfLockInCycle = maxNumberOfLockInCycle;
        this.chancePlaceKey = chancePlaceKey;
        this.chancePlaceGold = chancePlaceGold;
        this.chancePlaceDoor = chancePlaceDoor;
        this.chanceConnectToOtherRoom = chanceConnectToOtherRoom;
        this.chanceMoveExistingRoom = chanceMoveExistingRoom;
    }


    public int getNumberOfPossibleHallwaysFromRoom() {
        return possibleHallwaysFromRoom;
    }

    public int getNumberOfPossibleHallwaysFromHallway() {
        return possibleHallwaysFromHallway;
    }

    public bool testConnectToOtherRoom(int numberOfLockInCycle) {
        // Passes when the lock count is at most the maximum, e.g. with maximum 2, 2 locks pass and
        // 3 fail.
        if (maxNumberOfLockInCycle < numberOfLockInCycle) {
            return false;
        }
        return true;
    }

    public bool canConnectToOtherRoom() {
        // A maximum of zero or less turns linking off before any draw.
        if (maxNumberOfLockInCycle <= 0) {
            return false;
        }
        return (rnd.getRandom(1) <= chanceConnectToOtherRoom);
    }

    public bool canMoveExistingRoom() {
        // From the default 0.7 the chance falls by 0.2 per call: 0.7, 0.5, 0.3, about 0.1, then
        // below zero, so from the fifth call on it returns false.
        float chance = chanceMoveExistingRoom;
        chanceMoveExistingRoom -= decreaseChanceExistingRoom;
        if (chance <= 0) {
            return false;
        }
        return rnd.getRandom(1) < chance;
    }

    public bool canPlaceDoor() {
        return (rnd.getRandom(1) < chancePlaceDoor);
    }

    public bool canPlaceKey() {
        return (rnd.getRandom(1) < chancePlaceKey);
    }

    public bool canPlaceHeapOfGold() {
        return (rnd.getRandom(1) < chancePlaceGold);
    }

    public int getNumberOfGold() {
        return rnd.getRandomInt(1, 10);
    }
}
