// Stand-in for the platform plug-ins (ads, store, leaderboard): prints what they would show. A reward ad
// counts as watched at once; the store always answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginManager
{
    private const string AdsDisableKey = "PluginManager.AdsDisable";

    public static PluginManager Instance = new PluginManager();

    public readonly List<int> SubmittedScores = new List<int>();

    /// <summary>Set when the player bought "no ads"; kept in PlayerPrefs.</summary>
    public bool AdsDisable => PlayerPrefs.GetInt(AdsDisableKey) == 1;

    public void SetDontShowAds() => PlayerPrefs.SetInt(AdsDisableKey, 1);

    public virtual void ShowRewardAds(Action onFinished)
    {
        Debug.Log("[ads] reward video watched");
        onFinished();
    }

    /// <summary>Shows nothing once ads are disabled.</summary>
    public virtual void RequestInterstitial(Enum position)
    {
        if (!AdsDisable) Debug.Log("[ads] interstitial at " + position);
    }

    public virtual void ShowLeaderBoard() => Debug.Log("[leaderboard] scores: " + string.Join(", ", SubmittedScores));

    public virtual void SubmitScore(int score)
    {
        SubmittedScores.Add(score);
        Debug.Log("[leaderboard] score submitted: " + score);
    }

    public virtual void Purchase(string productKey, Action<bool> onResult)
    {
        Debug.Log("[store] purchase " + productKey + ": not paid");
        onResult(false);
    }
}
