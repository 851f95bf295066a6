/// <summary>
/// PartnerGiftPacket.gift_index: the partner's three gift (or exp item) slots, and the gift paid
/// with ecoins.
/// </summary>
public enum eGiftIndex
{
    GIFT1 = 0,
    GIFT2 = 1,
    GIFT3 = 2,
    GIFT_ECOINS = 3,
}
