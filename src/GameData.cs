using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// 游戏数据表,保存有游戏运行中所有数据
/// </summary>
public static class GameData
{
    /// <summary>
    /// 玩家游戏中最佳进度KEY
    /// </summary>
    public const string KeyBestProgress = "GameBestProgress";

    /// <summary>
    /// 玩家最佳消灭所有对象的游戏时间
    /// </summary>
    public const string KeyBestCompleteTime = "GameBestCompleteTime";

    /// <summary>
    /// 当前游戏花费的时间
    /// </summary>
    public const string KeyCurrentGameTime = "CurrentGameTime";

    /// <summary>
    /// 玩家游戏中所有金币 KEY
    /// </summary>
    public const string KeyCoinCount = "CoinCount";

    /// <summary>
    /// 玩家游戏中已经玩的时间 KEY
    /// </summary>
    public const string KeyPlayCount = "GamePlayCount";

    /// <summary>
    /// 玩家游戏中最后一次保存点KEY SaveData
    /// </summary>
    public const string KeyLastSavePoint = "LastSavePoint";

    /// <summary>
    /// 玩家游戏中所有英雄状态 KEY HeroState
    /// </summary>
    public const string KeyHeroData = "GameHeroData";

    /// <summary>
    /// 玩家游戏中当前英雄编号 KEY
    /// </summary>
    public const string KeyCurrentHeroNum = "GameCurrentHeroNum";

    /// <summary>
    /// 玩家在游戏中当前关卡 KEY
    /// </summary>
    public const string KeyCurrentLevelNum = "GameCurrentLevelNum";

    /// <summary>
    /// 玩家游戏中领取礼物状态 KEY
    /// </summary>
    public const string KeyGetGiftStatus = "KeyGetGiftStatus";

    /// <summary>
    /// 玩家游戏中领取礼物时间 KEY
    /// </summary>
    public const string KeyGetGiftTime = "KeyGetGiftTime";

    /// <summary>
    /// 玩家游戏教程 KEY
    /// </summary>
    public const string KeyGameGuide = "KeyGameGuide";

    /// <summary>
    /// 玩家是否已经购买去除广告
    /// </summary>
    public const string HasBuyRemoveAds = "HasBuyRemoveAds";

    /// <summary>
    /// 玩家是否已经购买2倍金币的权限
    /// </summary>
    public const string HasBuyDoubleCoins = "HasBuyDoubleCoins";

    /// <summary>
    /// 购买金币状态 KEY
    /// </summary>
    public const string KeyFirstBuy200Coins = "KeyFirstBuy200Coins";
    public const string KeyFirstBuy500Coins = "KeyFirstBuy500Coins";
    public const string KeyFirstBuy1100Coins = "KeyFirstBuy1100Coins";

    /// <summary>
    /// 游戏结束插屏广告权限
    /// </summary>
    public const string KeyShowOverScreenAd = "KeyShowOverScreenAd";

    /// <summary>
    /// 游戏暂停插屏广告权限
    /// </summary>
    public const string KeyShowPauseScreenAd = "KeyShowPauseScreenAd";

    /// <summary>
    /// 游戏主界面插屏广告权限 KEY
    /// </summary>
    public const string KeyShowMainScreenAd = "KeyShowMainScreenAd";

    /// <summary>
    /// 游戏过关横版广告
    /// </summary>
    public const string KeyCrossScreenAd = "KeyCrossScreenAd";

    /// <summary>
    /// 玩家是否对游戏评分
    /// </summary>
    public const string KeyHasRateApp = "KeyHasRateApp";

    /// <summary>
    /// 游戏加载关卡KEY
    /// </summary>
    public const string KeyLoadingSceneName = "KeyLoadingSceneName";

    /// <summary>
    /// 玩家是否继续播放游戏的缺点
    /// </summary>
    public const string KeyHasContinueGame = "KeyHasContinueGame";

    /// <summary>
    /// 游戏关卡被锁定0
    /// </summary>
    public const int GameLevelLock = 0;

    /// <summary>
    /// 游戏关卡被解锁1
    /// </summary>
    public const int GameLevelUnLock = 1;

    /// <summary>
    /// 英雄被锁定 0
    /// </summary>
    public const int GameHeroLock = 0;

    /// <summary>
    /// 英雄被解锁 1
    /// </summary>
    public const int GameHeroUnLock = 1;

    /// <summary>
    /// 礼物没有准备好 0
    /// </summary>
    public const int GiftNoReady = 0;

    /// <summary>
    /// 礼物准备好领取 1
    /// </summary>
    public const int GiftReady = 1;

    /// <summary>
    /// 礼物领取周期
    /// </summary>
    public const int GiftReadyTime = 1800;


    /// <summary>
    /// 游戏教程没有完成 0
    /// </summary>
    public const int GuideNoComplete = 0;

    /// <summary>
    /// 游戏教程已经完成 1
    /// </summary>
    public const int GuideComplete = 1;

    /// <summary>
    ///  解锁关卡所需要的金币
    /// </summary>
    public const int UnLockLevelCoins = 100;

    /// <summary>
    /// 解锁英雄所需要的金币
    /// </summary>
    public const int UnLockHeroCoins = 100;

    /// <summary>
    /// 继续游戏所需要的金币
    /// </summary>
    public const int ContinuePlayCoins = 50;

    /// <summary>
    /// 播放视频理由所得到的金币
    /// </summary>
    public const int VideoGetCoins = 30;

    /// <summary>
    /// 领取礼物所得到的金币
    /// </summary>
    public const int GiftGetCoins = 30;

    /// <summary>
    /// 游戏中英雄的数量
    /// </summary>
    public const int HeroCount = 6;

    /// <summary>
    /// 游戏中地图章节的数量
    /// </summary>
    public const int ChapterCount = 2;

    /// <summary>
    /// 每个章节的关卡数量
    /// </summary>
    public const int ChapterPerLevelCount = 4;
}
