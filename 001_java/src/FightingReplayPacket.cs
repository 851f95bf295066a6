/// <summary>
/// 战报准备协议
/// </summary>
public class FightingReplay : GamePacket
{
    /// <summary>
    /// Counts the replay packets received so far. Once it reaches maxContent the replay is
    /// complete.
    /// </summary>
    public byte progress; //已收到几个包

    /// <summary>
    /// A byte limits a replay to 255 packets.
    /// </summary>
    public byte maxContent; //战报包总数

    public byte[] messages; //消息数组
}

/// <summary>
/// 手动包装，便于在计算战斗时的使用
/// </summary>
public class FightingReplayForWuYingAndFuYing
{
    /// <summary>
    /// MessageForPresentation[]
    /// </summary>
    public MessageForPresentation[] messageForPresentations; //为展现使用的消息数组
}

/// <summary>
/// Header shape for one message inside the replay bytes: a size followed by a type.
/// </summary>
public class bytePacket
{
    /// <summary>
    /// Counts only the bytes after size, so the type field is counted but size itself is not.
    /// </summary>
    public short size; // Size of data after this field

    public short type;
}
