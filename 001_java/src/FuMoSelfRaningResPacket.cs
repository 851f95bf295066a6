/*
 * Reply to the self-ranking request with two integers, ranking and range.
 */
using TelnoRa.Framework;

/// <summary>
/// 请求附魔排行返回
/// </summary>
public class FuMoSelfRaningResPacket : GamePacket
{
    public int ranking;
    public int range;
}
