using System;

/// <summary>
/// 掉落道具数据定义
/// </summary>
[Serializable]
public class DropItem
{
    ///<summary>“掉落道具ID”</summary>
    public string id;
    /// <summary>消耗类型</summary> 
    public GameCashType cashType;
    /// <summary>货币数量</summary>  
    public int currency;
    /// <summary>掉落几率（0~100）</summary> 
    public float chance;
}
