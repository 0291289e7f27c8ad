using System;
using UnityEngine;

/// <summary>
/// One level as set in the game controller's inspector.
/// </summary>
[Serializable]
public class Level_Data
{
    public bool isTimeBased;
    public int Minutes;
    public int Seconds;
    public Objective_Data[] Objectives;
    public bool GiveReward;
    public RewardLevel_Data[] RewardLevels;
    public Transform SpawnPoint;
    public GameObject LevelObject;
}

[Serializable]
public class Objective_Data
{
    public GameObject FinishPoint;
    public string Instruction;
}

/// <summary>
/// A reward tier, chosen when the time left, in percent of the level's time, lies between
/// MinTime and MaxTime.
/// </summary>
[Serializable]
public class RewardLevel_Data
{
    public int MinTime;
    public int MaxTime;
    public Reward_Data[] RewardInfo;
}

[Serializable]
public class Reward_Data
{
    public RewardType RewardType;
    public int RewardAmount;
}

public enum RewardType
{
    Coins
}
