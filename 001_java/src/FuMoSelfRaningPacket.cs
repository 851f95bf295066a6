using TelnoRa.Framework;

/// <summary>
/// 请求附魔排行
/// </summary>
public class FuMoSelfRaningPacket : GamePacket
{
   
}
