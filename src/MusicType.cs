/// <summary>
/// 场景中音乐类型，开始场景和游戏场景
/// </summary>
public enum MusicType
{

    /// <summary>
    /// 开始场景的背景音乐
    /// </summary>
    MusicStart = 0,

    /// <summary>
    /// 游戏场景中的背景音乐
    /// </summary>
    MusicGame = 1,
    
}
