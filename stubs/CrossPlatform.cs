// Stand-in for the game's platform plug-in (CrossPlatform, CrossScreenAds): an ad, store, share and
// leaderboard service of the phone, which is not rebuilt. It prints one line for each thing a phone would
// show and raises the events the scripts listen to. The store sells nothing: it lists no items, every
// purchase fails and a restore finds nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class CrossPlatform : MonoBehaviour
{
    public static CrossPlatform Instance;

    public bool NetworkAvailable = true;
    public bool RewardVideoReady = true;

    public UnityEvent OnRewardVideoCompleteEvent = new UnityEvent();
    public UnityEvent OnShareGameFinishedEvent = new UnityEvent();
    public UnityEvent<string> OnGetAllPurchasableItemsFinishedEvent = new UnityEvent<string>();
    public UnityEvent<string> OnBuyItemFinishedEvent = new UnityEvent<string>();
    public UnityEvent<string> OnIAPRestoreFinishedEvent = new UnityEvent<string>();

    readonly Dictionary<string, List<int>> scores = new Dictionary<string, List<int>>();

    void Awake()
    {
        Instance = this;
    }

    static void Show(string line)
    {
        Console.WriteLine("[phone] " + line);
    }

    public bool IsNetworkAvailable()
    {
        return NetworkAvailable;
    }

    public void ShowAlertDialog(string message, string button)
    {
        Show("alert: " + message + " [" + button + "]");
    }

    public void ShowBannerAD(bool isBottom)
    {
        Show("banner shown" + (isBottom ? " at the bottom" : " at the top"));
    }

    public void HideBannerAD()
    {
        Show("banner hidden");
    }

    public void ShowScreenAD()
    {
        Show("full-screen ad");
    }

    public bool HasRewardAD()
    {
        return RewardVideoReady;
    }

    public void ShowRewardAD()
    {
        if (!RewardVideoReady)
        {
            return;
        }
        Show("reward video watched");
        OnRewardVideoCompleteEvent.Invoke();
    }

    public void ShareGame(string message, string url, string image)
    {
        Show("share: " + message + " " + url);
        OnShareGameFinishedEvent.Invoke();
    }

    public void RateGame(string appId)
    {
        Show("rate page " + appId);
    }

    public void PostScore(int score, string leaderboard)
    {
        if (!scores.ContainsKey(leaderboard))
        {
            scores[leaderboard] = new List<int>();
        }
        scores[leaderboard].Add(score);
    }

    public void ShowLeaderboard(string leaderboard)
    {
        List<int> posted;
        scores.TryGetValue(leaderboard, out posted);
        Show("leaderboard " + leaderboard + ": " + string.Join(", ", (posted ?? new List<int>()).OrderBy(s => s)));
    }

    public void GetAllPurchasableItems(string identifiers)
    {
        OnGetAllPurchasableItemsFinishedEvent.Invoke(string.Empty);
    }

    public void BuyItem(string identifier)
    {
        Show("store: buy " + identifier);
        OnBuyItemFinishedEvent.Invoke(identifier + ":0");
    }

    public void RestoreItems()
    {
        Show("store: restore");
        OnIAPRestoreFinishedEvent.Invoke(string.Empty);
    }
}

public class CrossScreenAds : MonoBehaviour
{
    public static CrossScreenAds Instance;

    public UnityEvent OnCrossAdsLoadSucceed = new UnityEvent();
    public UnityEvent OnCrossAdsClosed = new UnityEvent();

    void Awake()
    {
        Instance = this;
    }

    public void LoadScreenAds()
    {
        Console.WriteLine("[phone] cross-promotion ad shown and closed");
        OnCrossAdsLoadSucceed.Invoke();
        OnCrossAdsClosed.Invoke();
    }
}
