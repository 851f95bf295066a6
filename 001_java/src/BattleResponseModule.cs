//戰鬥相關封包處理
public class BattleResponseModule : ResponseBaseModule
{
    public BattleResponseModule() : base() { }
    
    /// <summary>
    /// 單人試煉戰鬥結果
    /// </summary>
    /// <param name="iPacket"></param>
    /// <param name="iResPacket"></param>
    private void OnStoryResultRequestResPacket(GamePacket iPacket, GamePacket iResPacket)
    {
        //剧情战结果
        StoryResultRequestPacket storyRequestPacket = iPacket as StoryResultRequestPacket;
        StoryResultRequestResPacket storyResPacket = iResPacket as StoryResultRequestResPacket;
        // The whole reply is kept on dataCenter, and message 29 carries no payload, so whatever
        // reacts to 29 must read the result from there.
        dataCenter.storyResultRequestResPacket = storyResPacket;
        ModuleMessage(typeof(DataModule), 29, new object[] { });
        
    }
    /// <summary>
    /// 處理來自GameServer的訊息封包
    /// </summary>
    /// <param name="iPacketType">封包類型</param>
    /// <param name="iSendPacket">所發送的封包</param>
    /// <param name="iResPacket">來自GameServer的封包</param>
    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        // Only story-result replies are handled; every other packet type is ignored.
        switch (iPacketType)
        {
            case PacketType.StoryResultRequestResPacket:
                OnStoryResultRequestResPacket(iSendPacket, iResPacket);
                break;

        }
    }
}
