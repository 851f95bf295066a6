/// <summary>
/// Npc服务
/// </summary>
public interface INpcService
{
    /// <summary>
	/// 获取Npc随机聊天
    /// </summary>
    NpcChatData RandomNpcChatWithCondirion(eNPC iNPC,int iCondirion = 0);


    /// <summary>
    /// 获取Npc随机聊天
    /// </summary>
    NpcChatData[] GetNpcChatDatas(eNPC iNPC);

    /// <summary>
    /// 获取Npc信息
    /// </summary>
    NpcData GetNpcData(eNPC iNPC);
}
