/*
 * Holds saved results: one PlayerLevelData per category and level pair, a database that merges
 * each new run with the stored one and keeps the better, and a SavePlayerDataResult that describes
 * each merge. PlayerData must already be a list when SaveData or GetLevelData is called.
 */
using System;
using System.Collections.Generic;
using SQLite4Unity3d;

[Serializable]
public class PlayerLevelData
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }
    public int LevelId { get; set; }
    public int CategoryId { get; set; }
    public int nStar { get; set; }
    public int nMoves { get; set; }
}

[System.Serializable]
public class SavePlayerDataResult
{
    public bool IsNewRecord;
    public int Record; 
    public bool FirstTime;
    public PlayerLevelData data;

    public SavePlayerDataResult() { }

    public SavePlayerDataResult(bool isNewRecord, int record)
    {
        this.IsNewRecord = isNewRecord;
        this.Record = record;
    }
}

[Serializable]
public class PlayerLevelDatabase
{
    public bool IsChanged;
    public List<PlayerLevelData> PlayerData;

	public SavePlayerDataResult SaveData(PlayerLevelData saveData)
    {
        var savePlayerDataResult = new SavePlayerDataResult();
        savePlayerDataResult.data = saveData;
        var oldData = PlayerData.Find(x => x.CategoryId == saveData.CategoryId && x.LevelId == saveData.LevelId);
        if (oldData != null)
        {
            // Better means more stars, or equal stars in fewer moves. Two stars in 20 moves is
            // replaced by two stars in 18, but not by one star in 10. Record ends as the kept move
            // count.
            if (oldData.nStar < saveData.nStar || (oldData.nStar == saveData.nStar && oldData.nMoves > saveData.nMoves))
            {
                oldData.nStar = saveData.nStar;
                oldData.nMoves = saveData.nMoves;
                savePlayerDataResult.IsNewRecord = true;
                savePlayerDataResult.Record = saveData.nMoves;
            }
            else
            {
                savePlayerDataResult.Record = oldData.nMoves;
            }
        }
        else
        {
            // The object passed in is stored itself, and only this branch sets FirstTime.
            PlayerData.Add(saveData);
            savePlayerDataResult.IsNewRecord = true;
            savePlayerDataResult.Record = saveData.nMoves;
            savePlayerDataResult.FirstTime = true;
        }

        return savePlayerDataResult;
    }

    public PlayerLevelData GetLevelData(int categoryId, int levelId)
    {
        return PlayerData.Find(x => x.CategoryId == categoryId && x.LevelId == levelId);
    }
}
