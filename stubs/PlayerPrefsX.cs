// Stand-in for the PlayerPrefsX helper: string arrays stored through PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary>Stored as one string: the count, then each entry, separated by a unit separator.</summary>
    public static void SetStringArray(string key, string[] value)
    {
        PlayerPrefs.SetString(key, value.Length + "\u001f" + string.Join("\u001f", value));
    }
}
