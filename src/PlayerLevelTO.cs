/*
 * Copies the stored upgrade levels from DataStorage into public fields when it is constructed, so
 * an existing instance does not change when storage changes later.
 */
using UnityEngine;

public class PlayerLevelTO
{
    public int levelThruster;
    public int levelHull;
    public int levelBooster;
    public int levelFuel;
    public int levelControl;
    public int levelStopboost;
    public int levelMagnet;

    public PlayerLevelTO()
    {
        levelThruster = DataStorage.data.getLevelThruster();
        levelHull = DataStorage.data.getLevelHull();
        levelBooster = DataStorage.data.getLevelBooster();
        levelControl = DataStorage.data.getLevelControl();
        levelMagnet = DataStorage.data.getLevelItemPuller();
    }
}
