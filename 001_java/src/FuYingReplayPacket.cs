/// <summary>
/// 请求附英战报
/// </summary>
public class FuYingReplayPacket : GamePacket
{
    /// <summary>
    /// Identifies the battle whose replay is requested.
    /// </summary>
    public int fuYingBattleSerialID;          //附魔对战序列号
    /// <summary>
    /// Playback mode: auto, skip or manual.
    /// </summary>
    public byte mode;                         //自动、跳过，手动
    public byte seeReplay;                    //是否看战报

    // Where the replay was asked from (the mode sent): the wager list or the WuYing report list.
    // Constants are static fields, so they are kept off the wire.
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public const byte MODE_WAGER = 0;
    [NetIOStatus(NetIOStatus.eIOStatus.Ignore)]
    public const byte MODE_WUYING = 1;
}
