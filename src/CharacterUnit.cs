/*
 * Serializable data for one character entry: an Id, a float nextGap, and a BornConfig that wraps
 * one Vector3, used only when a flag that defaults to false is set.
 */
using UnityEngine;

[System.Serializable]
public class CharacterUnit
{
    public string Id;
    public float nextGap;
    public bool useBornConfig = false;
    public BornConfig bornConfig;
}

public class BornConfig
{
    public Vector3 BornPosition;
    public BornConfig(Vector3 BornPosition)
    {
        this.BornPosition = BornPosition;
    }

    public BornConfig()
    {
    }
}
