using TelnoRa.Framework;

/// <summary>
/// 请求附魔上榜状态
/// </summary>
public class FuMoSystemStatePacket : GamePacket
{

}
