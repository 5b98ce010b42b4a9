/// <summary>
/// 游戏场景名称 以及场景特殊层
/// 由于英雄特性的不同，只有同一个场景的英雄才可以交替
/// </summary>
public static class GameSceneName
{
    /// <summary>
    /// 游戏开始场景
    /// </summary>
    public const string GameMainScene = "GameMainScene";

    /// <summary>
    /// 游戏关卡选择场景
    /// </summary>
    public const string GameLevelSelectScene = "GameLevelSelectScene";


    /// <summary>
    /// 游戏加载场景
    /// </summary>
    public const string GameLoadingScene = "GameLoadingScene";

    /// <summary>
    /// 游戏中第一个场景
    /// </summary>
    public const string Garden = "Garden";

    /// <summary>
    /// 游戏中第二个场景
    /// </summary>
    public const string Street = "Street";

    /// <summary>
    /// 游戏中第三个场景
    /// </summary>
    public const string Park = "Park";

    /// <summary>
    /// 游戏中第四个场景
    /// </summary>
    public const string Land = "Land";

    /// <summary>
    /// 游戏中第五个场景
    /// </summary>
    public const string Bushes = "Bushes";

    /// <summary>
    /// 游戏中第六个场景
    /// </summary>
    public const string Arboreal = "Arboreal";

    /// <summary>
    /// 游戏中第七个场景
    /// </summary>
    public const string Canyon = "Canyon";

    /// <summary>
    /// 游戏中第八个场景
    /// </summary>
    public const string Grassland = "Grassland";
}
