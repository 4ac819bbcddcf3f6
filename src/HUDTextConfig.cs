/*
 * Serializable settings for HUD text: a prefab path, a starting text size, and candidate fonts and
 * colours.
 */
using System;
using UnityEngine;

[Serializable]
public class HUDTextConfig
{
    [Header("预设体路径")]
    public string prefabPath;

    [Header("初始字号")]
    public int initTextSize;

    [Header("备选字体")]
    public Font[] fonts;

    [Header("备选颜色")]
    public Color[] color;

    public HUDTextConfig() { }
}
