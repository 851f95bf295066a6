/// <summary>
/// Partner messages the role screens read from DataModule, under the eMsgCode numbers their
/// senders use.
/// </summary>
public enum eDataCenterMessage
{
    eNewPartner = eMsgCode.RemoveNewPartnerTag,     //PartnerService.RemoveNewPartner: a partner was seen (payload Partner)
    ePartnerRefresh = eMsgCode.ChangeEquipRes,      //the partner's equipment changed (GAME_LOGIC_MESSAGE.CHANGE_EQUIP)
}
