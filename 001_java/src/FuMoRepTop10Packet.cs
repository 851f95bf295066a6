using TelnoRa.Framework;

/// <summary>
/// 请求附魔声望排行
/// </summary>
public class FuMoRepTop10Packet : GamePacket
{

  
}
