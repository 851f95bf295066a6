using TelnoRa.Framework;

//请求查看哈密礼包核验返回
public class HamiGiftCheckPacketRes : GamePacket
{
    /// <summary>
    /// 0 for success, 1 for failure.
    /// </summary>
    public byte errorCode; // 错误码：0 成功  1 失败
    public byte askHamiService; //是否打开哈密客服联系页面
}
