/*
 * Reply to the timed action point claim, holding a return code.
 */
using TelnoRa.Framework;

//请求定时领取体力返回
internal class TimingGetActionPointResPacket : GamePacket
{
    public byte error_code; //返回码
}
