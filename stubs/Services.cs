// Stand-ins for the ad network (AdManager) and the analytics backend (TrackingForm). Neither
// reaches a server: the ad plays a blank video, and tracking records the event in a log.
using System;
using System.Collections.Generic;

public static class AdManager
{
    /// <summary>Whether a reward video is loaded; a test may say none is.</summary>
    public static bool videoReady = true;
    public static bool IsReady() => videoReady;
    /// <summary>Plays a blank video, then rewards.</summary>
    public static void ShowRewardVideo(Action onReward, Action onFail, string placement)
    {
        Console.WriteLine("[Ad] reward video (" + placement + ")");
        onReward?.Invoke();
    }
}

public class TrackingForm
{
    public static TrackingForm instance = new TrackingForm();
    public int AdsBoostCount, AdsFreeGold, AdsFreeDiamond;
    public int GoldPakage1, GoldPakage2, GoldPakage3, GoldPakage4, GoldPakage5;
    public int DiamondPakage1, DiamondPakage2, DiamondPakage3, DiamondPakage4, DiamondPakage5;
    /// <summary>Every event tracked, as "name:value".</summary>
    public readonly List<string> log = new List<string>();
    void Track(string name, object value) => log.Add(name + ":" + value);
    public void TrackingSession(string name, string value) => Track(name, value);
    public void CompleteTutorial(string name, int value) => Track(name, value);
    public void TrackAds(string name, int value) => Track(name, value);
    public void TrackRate(string name, string value) => Track(name, value);
    public void IapPurchase(string name, int value) => Track(name, value);
}
