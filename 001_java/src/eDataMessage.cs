/// <summary>
/// Data changes the role home page rechecks its badges on, under the eMsgCode numbers their
/// senders use.
/// </summary>
public enum eDataMessage
{
    OnMasterPoint = eMsgCode.PartnerGiftForSkill,       //a partner's skill was trained (GAME_LOGIC_MESSAGE.PARTNER_GIFT)
    OnPartnerList = eMsgCode.UpdateHomePageMessageCount, //the new-partner list was loaded (PartnerService.LoadNewPartnerList)
    OnStrengthen = eMsgCode.EnchEquipRes,               //an equip was strengthened (GAME_LOGIC_MESSAGE.ENCH_EQUIP)
}
