/*
 * Save record holding the last level played, a load count, and per-level data keyed by int.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    public int lastLevelPlaying;
    public int numberOfTimesLoaded;
    public Dictionary<int, LevelSaveData> dictionary = new Dictionary<int, LevelSaveData>();
}
