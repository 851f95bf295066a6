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
}
