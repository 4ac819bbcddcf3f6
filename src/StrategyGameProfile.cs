/*
 * Holds the player's saved progress: gold, mission, accumulated and hunt day counts, ad views and
 * the current team. Each property setter stores the new value and then calls WriteToProtobuf,
 * while Copy fills the backing fields directly. Gold changes report their delta through
 * goldRefreshEvent, ad count changes fire AdsFinishedEvent, and the team array is also stored
 * through PlayerPrefsX.
 */
using UnityEngine;
using System;
using ZendaRa;

/// <summary>
/// 策略游戏相关数据
/// </summary>
[System.Serializable]
public class StrategyGameProfile
    {
    //开关，控制当前的测试部分的开启
    public bool testMode = false;
    /// <summary>
    /// 实现关卡的跳转
    /// </summary>
    public int testMainMissionDay;

    public int stageIndex;
    public int id;

    [SerializeField]
    private int gold;
    /// <summary>
    /// Receives the change in gold, not the new total: going from 100 to 150 passes 50, and then
    /// going to 80 passes -70.
    /// </summary>
    public System.Action<int> goldRefreshEvent;
    [SerializeField]
    private int missionDay;
    [SerializeField]
    private int accumulatedDay;
    [SerializeField]
    private int huntDay;
    private int adsCount;
    public int Gold
    {
        get
        {
            return gold;
        }
        set
        {
           
            // The delta is taken before the field is overwritten, and listeners run before
            // WriteToProtobuf.
            int add = value - gold;
            this.gold = value;
            if (this.goldRefreshEvent != null)
            {
                this.goldRefreshEvent(add);
            }
            WriteToProtobuf();
        }
    }
    public int MissionDay
    {
        get
        {
            return missionDay;
        }
        set
        {
            missionDay = value;
            WriteToProtobuf();
        }
    }

    public int AccumulatedDay
    {
        get
        {
            return this.accumulatedDay;
        }

        set
        {
            accumulatedDay = value;
            WriteToProtobuf();
        }
    }

    public int HuntDay
    {
        get
        {
            return huntDay;
        }
        set
        {
            huntDay = value;
            WriteToProtobuf();
        }
    }

    public int AdsCount
    {
        get
        {
            return this.adsCount;
        }

        set
        {
            adsCount = value;
            WriteToProtobuf();
            // Fires after WriteToProtobuf on every assignment, even when the count is unchanged.
            if(this.AdsFinishedEvent != null)
            {
                this.AdsFinishedEvent();
            }
        }
    }

    private const string PLAYER_TEAM_KEY = "player_team";
    private const int PLAYER_TEAM_MAX_SIZE = 4;

    [SerializeField]
    private string[] currentPlayerTeam;
    public string[] CurrentPlayerTeam
    {
        get
        {
            return currentPlayerTeam;
        }
        set
        {
            currentPlayerTeam = value;
            // The field keeps the caller's array reference, so later edits to its elements are not
            // stored until the property is set again.
            PlayerPrefsX.SetStringArray(PLAYER_TEAM_KEY,currentPlayerTeam);
        }
    }
	[HideInInspector]
	public System.Action AdsFinishedEvent;

    /// <summary>
    /// Writes the six fields without WriteToProtobuf, goldRefreshEvent or AdsFinishedEvent, so
    /// loading through it triggers no save and no listeners.
    /// </summary>
    public void Copy(int id, int gold, int missionDay, int accumulatedDay, int huntDay, int adsCount)
    {
        this.id = id;
        this.gold = gold;
        this.missionDay = missionDay;
        this.accumulatedDay = accumulatedDay;
        this.adsCount = adsCount;
        this.huntDay = huntDay;
    }

    public void Init()
    {
    }
	public void ReadFromProtobuf()
	{
    }
	public void WriteToProtobuf()
	{
    }
}
