using UnityEngine;

/// <summary>
/// 游戏多语言使用
/// </summary>
public static class GameLocalName
{
    /// <summary>
    /// "Touch To Move!" 
    /// </summary>
    public const string LocalTouchMove = "TouchMove";

    /// <summary>
    /// "Release To Stop!"
    /// </summary>
    public const string LocalReleaseStop = "ReleaseStop";
    
    /// <summary>
    /// "Auch! If you touch the them you'll get hurt!"
    /// </summary>
    public const string LocalTouchThroughSpiked = "TouchThroughSpiked";

    /// <summary>
    /// "Done Well!"
    /// </summary>
    public const string LocalDoneWell = "DoneWell";

    /// <summary>
    /// "Don't touch the them!"
    /// </summary>
    public const string LocalTouchThroughBall = "TouchThroughBall";

    /// <summary>
    /// "Very Good!"
    /// </summary>
    public const string LocalVeryGood = "VeryGood";

    /// <summary>
    /// "Let's Go!"
    /// </summary>
    public const string LocalLetsGo = "LetsGo";

    /// <summary>
    /// "I'll play 'Incremental Clicking' this game, and there're some Obstacles to avoid that game..
    /// </summary>
    public const string LocalShareMsg = "ShareMsg";

    /// <summary>
    /// Share Message: I've completed first level, Who's can touch my score..
    /// </summary>
    public const string LocalShareLevelMsg = "ShareLevelMsg";

    /// <summary>
    /// Show the no vedio message
    /// </summary>
    public const string LocalNoVideo = "NoVideo";

    /// <summary>
    /// Show the Ok
    /// </summary>
    public const string LocalOK = "OK";

    /// <summary>
    /// Show the Get 30 coins tip
    /// </summary>
    public const string LocalGetCoinTip = "GetCoinTip";


    /// <summary>
    /// Show the No network Alert Text
    /// </summary>
    public const string LocalNoNetwork = "NoNetworkConnection";

    /// <summary>
    /// Local Buy Fail
    /// </summary>
    public const string LocalBuyFail = "BuyFail";

    /// <summary>
    /// Local Buy Ok
    /// </summary>
    public const string LocalBuyOk = "LocalBuyOk";
}
