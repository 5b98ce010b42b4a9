/// <summary>
/// 英雄的锁定状态
/// </summary>
public enum EHeroStatus
{
    LOCK = GameData.GameHeroLock,
    UNLOCK = GameData.GameHeroUnLock,
}
