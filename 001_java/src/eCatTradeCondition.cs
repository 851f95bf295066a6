/// <summary>
/// The cat NPC's chat conditions (NpcChatData.condirion of the trader's npcID); the trader screen
/// reads the same "wants" line under condition 2.
/// </summary>
public enum eCatTradeCondition
{
    BUY = 2,
}
