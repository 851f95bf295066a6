/// <summary>
/// Message codes a command sends with its request and the reply to PacketResponseModule. The module handles
/// only the network reply code (ResponseBaseModule), so every member equals it; the name tells
/// the reader which request the reply answers.
/// </summary>
public enum ePacketResponseModuleMessage
{
    SellItem = (int)NET_LOGIC_MESSAGE.MSG_PACK_RESPONSE_TO_CLIENT,
    ChangeEquip = SellItem,
    EnchEquip = SellItem,
    EvoEquip = SellItem,
    EvoRepercent = SellItem,
    CheckHomePageBanner = SellItem,
    GetEvaluationReward = SellItem,
    SpecialStoreRefreshCoin = SellItem,
    LineShowOff = SellItem,
    ProductsLead = SellItem,
}
