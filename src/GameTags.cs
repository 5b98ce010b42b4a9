/// <summary>
/// 游戏物件
/// </summary>
public static class GameTags
{


    /// <summary>
    /// 阻碍物 tag
    /// </summary>
    public const string Stuff = "Stuff";

    /// <summary>
    /// 玩家 tag
    /// </summary>
    public const string Player = "Player";

    /// <summary>
    /// 玩家碰撞区
    /// </summary>
    public const string PlayerCollider = "PlayerCollider";

    /// <summary>
    /// 金币 tag
    /// </summary>
    public const string Coin = "Coin";

    /// <summary>
    /// 保存点 tag
    /// </summary>
    public const string SavePoint = "SavePoint";

    /// <summary>
    /// 终点标记
    /// </summary>
    public const string EndPoint = "EndPoint";

    /// <summary>
    /// 没有tag
    /// </summary>
    public const string Untagged = "Untagged";
}
