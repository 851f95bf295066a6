/*
 * Internal request to claim timed action points, sending one state byte.
 */
using TelnoRa.Framework;

//请求定时领取体力
internal class TimingGetActionPointPacket : GamePacket
{
    public byte state;
}
