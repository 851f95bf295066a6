//召喚師狀態
public enum eSummonerState
{
    /// <summary>
    /// Disable is 0, so a default-initialized value reads as Disable.
    /// </summary>
    Disable = 0,
    SoulStone = 1,
    eCoin = 2,
    eCoinInsufficient = 3,
    Free = 4,
}
