/*
 * Keeps editor-assigned game settings in a ScriptableObject derived from XJScriptableObject: user,
 * mode, stage and difficulty, a kill counter, HUD text and gizmo preferences, and sprite and
 * prefab arrays. GizmoConfig groups three toggles under their own headers.
 */
using System;
using UnityEngine;
using ZendaRa;

[Serializable]
public class GizmoConfig
{
    [Header("开启矩形Gizmo注释")]
    public bool rectGizmoRemarks;

    [Header("开启圆形Gizmo注释")]
    public bool circleGizmoRemarks;

    [Header("开启射线Gizmo注释")]
    public bool rayGizmoRemarks;
}

public class GunBloodGameData : XJScriptableObject
{

    public static GunBloodGameData Instance;

    [Header("用户ID")]
    public string userId;

    [Header("游戏模式")]
    public GameMode currentGameMode;

    [Header("关卡ID")]
    public string currentStageId;

    [Header("关卡难度")]
    public StageDifficulty currentStageDifficulty;

    [Header("无尽模式总击杀数")]
    public int EndlessTotalFuck;

    [Header("飘血首选项")]
    public HUDTextConfig BloodTextConfig;

    [Header("Gizmo首选项")]
    public GizmoConfig GizmoConfig;

    [Header("血条图")]
    public Sprite[] BloodBarSprite;

    [Header("头顶上图标")]
    public GameObject[] CharacterHeadIconPrefab;

    [Header("战斗场景预设体")]
    public GameObject[] BGPrefab;

    /// <summary>
    /// Init publishes this asset through the static Instance after the base Init runs, so Instance
    /// stays null until some asset runs Init, and the last one to run it wins.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Instance = this;
    }

}
