/*
 * Holds process-wide game state in a plain C# object (not a component) that is created on first
 * access of Instance. The state covers status, level number, progress, timer, save point, the
 * level name table and purchase items. Other methods send ads, sharing, leaderboards and alert
 * dialogs to CrossPlatform and read flags through GamePlayerPrefs. Scene changes go through a
 * loading scene after the target name is stored.
 */
using System.Collections.Generic;
using Lean;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 游戏中的一些公共变量和方法的封装
/// </summary>
public class TheGame
{
    private static TheGame sInstance = null;

    /// <summary>
    /// 当前游戏状态
    /// </summary>
    private GameStatus currentStatus = GameStatus.GamePlaying;

    //2个世界和8个关的名称 
    private string[,] gameLevelNames = new string[GameData.ChapterCount, GameData.ChapterPerLevelCount] { { "Garden", "Street", "Park", "Land" }, { "Bushes", "Arboreal", "Canyon", "Grassland" } };
    public string[] gameHeroNames = new string[GameData.HeroCount] { "Heros/hero1", "Heros/hero2", "Heros/hero3", "Heros/hero4", "Heros/hero5", "Heros/hero6" };

    /// <summary>
    /// 当前保存点
    /// </summary>
    private float currentSavePoint;

    /// <summary>
    /// 当前关卡进度
    /// </summary>
    private float currentGameProgress;

    /// <summary>
    /// 关卡进行的时间
    /// </summary>
    private float currentGameTimes;

    /// <summary>
    /// 当前关卡编号
    /// </summary>
    private int currentLevelNum;


    /// <summary>
    /// 可购买的item
    /// </summary>
    private List<PurchasItem> purchaseItems = new List<PurchasItem>();

    /// <summary>
    /// 初次进入游戏标志
    /// </summary>
    private bool isNewStartGame;


    /// <summary>
    /// IsCanTouchWhenGamePlaying accepts input only in GamePlaying and GameGuide.
    /// </summary>
    public enum GameStatus
    {
        GameOver, GamePause, //游戏停止
        GamePlaying, //游戏中
        GameGuide, // 游戏指南中
        GameGuideFinished,
        GameFinished, //游戏关卡完成
    }

    /// <summary>
    /// Defaults to GamePlaying; CannonFire reads it every frame and fires only in that state.
    /// </summary>
    public GameStatus CurrentStatus
    {
        get { return currentStatus; }
        set { currentStatus = value; }
    }

    public static TheGame Instance
    {
        get
        {
            // Created on the first read; every later read returns the same object for the rest of
            // the process.
            if (sInstance == null)
            {
                sInstance = new TheGame();
            }

            return sInstance;
        }
    }

    public float CurrentSavePoint
    {
        get { return currentSavePoint; }
        set { currentSavePoint = value; }
    }

    public float CurrentGameProgress
    {
        get { return currentGameProgress; }
        set { currentGameProgress = value; }
    }

    public float CurrentGameTimes
    {
        get { return currentGameTimes; }
        set { currentGameTimes = value; }
    }

    public int CurrentLevelNum
    {
        get { return currentLevelNum; }
        set { currentLevelNum = value; }
    }

    public string[,] GameLevelNames
    {
        get
        {
            return gameLevelNames;
        }
    }

    public string GetLevelNameByNum(int num)
    {
        // Maps a flat level number to [chapter, level] in a table whose initializer fixes it at 2
        // chapters of 4 levels. For example, 5 gives [1, 1], which is Arboreal. Numbers below 0 or
        // from 8 up fall outside the array and throw.
        return GameLevelNames[num / GameData.ChapterPerLevelCount, num % GameData.ChapterPerLevelCount];
    }

    /// <summary>
    /// 当游戏在进行时才可接受用户输入
    /// </summary>
    public bool IsCanTouchWhenGamePlaying()
    {
        // Input is also refused while LeanTouch.GuiInUse is true.
        return (currentStatus == GameStatus.GamePlaying || currentStatus == GameStatus.GameGuide) && !Lean.Touch.LeanTouch.GuiInUse;
    }

    /// <summary>
    /// 格式化数字成COCOS计时器能够显示的文字
    /// </summary>
    public static void SetFormatTimeText(Text timetext, int seconds)
    {
        // Example: 3725 seconds gives hour 1, min 2 and sec 5. The ':' in the format strings is
        // copied as a literal, so the text reads 01:02:05. Hours above 99 print more digits.
        int hour = seconds / 3600;
        int min = (seconds - hour * 3600) / 60;
        int sec = (seconds - hour * 3600) % 60;

        timetext.text = hour.ToString("00:") + min.ToString("00:") + sec.ToString("00");
    }

    /// <summary>
    /// 格式化数字成TextMeshPro
    /// </summary>
    public static void SetFormatTimeText(TextMeshProUGUI timetext, int seconds)
    {
        // Same split as the Text overload; only the label type differs.
        int hour = seconds / 3600;
        int min = (seconds - hour * 3600) / 60;
        int sec = (seconds - hour * 3600) % 60;

        timetext.text = hour.ToString("00:") + min.ToString("00:") + sec.ToString("00");
    }

    /// <summary>
    /// 获取当前2001，1，1到现在的秒数
    /// </summary>
    /// <returns></returns>
    public static int GetCurrentTimeSeconds()
    {
        System.TimeSpan elapsed = System.DateTime.Now - new System.DateTime(2001, 1, 1);
        // Uses local time. The cast drops fractions of a second, and an int holds about 68 years
        // of seconds.
        return (int)elapsed.TotalSeconds;
    }

    public bool IsGuideComplete()
    {
        // The guide counts as unfinished only on level 0, in the Garden scene, while the stored
        // KeyGameGuide equals GameData.GuideNoComplete; every other case returns true.
        if (CurrentLevelNum == 0)
        {
            if (SceneManager.GetActiveScene().name == "Garden" && GamePlayerPrefs.GetInt("KeyGameGuide") == GameData.GuideNoComplete)
            {
                return false;
            }
        }

        return true;
    }

    public void SetGuideStatus(int status)
    {
        // Writes the value that IsGuideComplete compares against GameData.GuideNoComplete.
        GamePlayerPrefs.SetInt("KeyGameGuide", status);
    }

    public List<PurchasItem> PurchaseItems
    {
        set
        {
            purchaseItems = value;
        }

        get
        {
            return purchaseItems;
        }
    }

    /// <summary>
    /// 弹出一个对话框
    /// </summary>
    /// <param name="localMsgName">本地化消息名称</param>
    /// <param name="localBtnName">本地化按钮名称</param>
    public void ShowAlertDialog(string localMsgName, string localBtnName)
    {
        // Both arguments are localization keys; their translated texts go to the platform dialog.
        string localMsg = LeanLocalization.GetTranslation(localMsgName).Text;
        string localBtn = LeanLocalization.GetTranslation(localBtnName).Text;
        CrossPlatform.Instance.ShowAlertDialog(localMsg, localBtn);
    }

    public bool IsNewStartGame
    {
        get
        {
            return isNewStartGame;
        }

        set
        {
            isNewStartGame = value;
        }
    }

    public void ShowBannerAd(bool isBottom)
    {
        // A stored HasBuyRemoveAds of 1 suppresses banners. The full-screen ad below also needs a
        // network connection.
        if (GamePlayerPrefs.GetInt("HasBuyRemoveAds") == 1)
        {
            return;
        }

        CrossPlatform.Instance.ShowBannerAD(isBottom);
    }

    /// <summary>
    /// Hides the banner without checking the purchase flag.
    /// </summary>
    public void HideBannerAd()
    {
        CrossPlatform.Instance.HideBannerAD();
    }

    public void ShowScreenAd()
    {
        if (GamePlayerPrefs.GetInt("HasBuyRemoveAds") == 1 || !CrossPlatform.Instance.IsNetworkAvailable())
        {
            return;
        }

        CrossPlatform.Instance.ShowScreenAD();
    }

    public void ShareGame()
    {
        string shareMessage = LeanLocalization.GetTranslation("ShareMsg").Text;

        CrossPlatform.Instance.ShareGame(shareMessage, "http://game-studio.example/letsgo", "share_thumbimg.jpg");
    }

    public void ShareGameLevel()
    {
        string shareMessage = LeanLocalization.GetTranslation("ShareLevelMsg").Text;
        string levelName = GetLevelNameByNum(Instance.CurrentLevelNum);

        // The ShareLevelMsg text is used as a format string. {0} gets the level name and {1} gets
        // the progress; the 0% format multiplies by 100, so 0.75 becomes 75%.
        shareMessage = string.Format(shareMessage, levelName, Instance.CurrentGameProgress.ToString("0%"));

        CrossPlatform.Instance.ShareGame(shareMessage, "http://game-studio.example/letsgo", "share_thumbimg.jpg");
    }

    public void LevelRank()
    {
        // Both leaderboard calls use the board of the current level.
        CrossPlatform.Instance.ShowLeaderboard(GetLeaderboard());
    }

    public void PostScore(int score)
    {
        CrossPlatform.Instance.PostScore(score, GetLeaderboard());
    }

    /// <summary>
    /// 获取当前关的排行榜
    /// </summary>
    /// <returns></returns>
    private string GetLeaderboard()
    {
        string levelName = GetLevelNameByNum(Instance.CurrentLevelNum);

        string leaderboardName = string.Empty;

        // Each known level name has its own board ID; any other name falls back to Garden's ID.
        switch (levelName)
        {
            //伊甸园
            case "Garden":
                leaderboardName = "YOUR_LEADERBOARD_ID_GARDEN";
                break;
            case "Street":
                leaderboardName = "YOUR_LEADERBOARD_ID_STREET";
                break;
            case "Park":
                leaderboardName = "YOUR_LEADERBOARD_ID_PARK";
                break;
            case "Land":
                leaderboardName = "YOUR_LEADERBOARD_ID_LAND";
                break;

            //丛林
            case "Bushes":
                leaderboardName = "YOUR_LEADERBOARD_ID_BUSHES";
                break;
            case "Arboreal":
                leaderboardName = "YOUR_LEADERBOARD_ID_ARBOREAL";
                break;
            case "Canyon":
                leaderboardName = "YOUR_LEADERBOARD_ID_CANYON";
                break;
            case "Grassland":
                leaderboardName = "YOUR_LEADERBOARD_ID_GRASSLAND";
                break;

            default:
                leaderboardName = "YOUR_LEADERBOARD_ID_GARDEN";
                break;
        }

        return leaderboardName;
    }

    /// <summary>
    /// 用点的方式切换到加载场景
    /// </summary>
    /// <param name="scenename"></param>
    public void LoadSceneAsync(string scenename)
    {
        // Saves the target under KeyLoadingSceneName, then switches to GameLoadingScene at once
        // with the synchronous LoadScene. The target scene is not loaded here.
        GamePlayerPrefs.SetString("KeyLoadingSceneName", scenename);
        SceneManager.LoadScene("GameLoadingScene");
    }
}
