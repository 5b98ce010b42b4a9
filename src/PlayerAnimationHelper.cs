using UnityEngine;

/// <summary>
/// 玩家动画
/// </summary>
public static class PlayerAnimationHelper
{
    /// <summary>
    /// 状态名称
    /// </summary>
    public const string StateName = "PlayerState";

    /// <summary>
    /// 玩家动画
    /// </summary> 
    public static class StateValue
    {
        /// <summary>
        /// 玩家发呆状态
        /// </summary>
        public const int Idel = 0;

        /// <summary>
        /// 玩家跑动画
        /// </summary>
        public const int Run = 1;

        /// <summary>
        /// 玩家死亡状态
        /// </summary>
        public const int Died = 2;
    }
}
