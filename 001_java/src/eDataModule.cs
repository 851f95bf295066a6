/// <summary>
/// Messages SoulResponseModule and StoreResponseModule send to DataModule after a reply. The
/// listening screens read them as eMsgCode numbers, so each is the eMsgCode member of the same
/// event; one with no such member has a code of its own, past eMsgCode's.
/// </summary>
public enum eDataModule
{
    SellItem = eMsgCode.SellSoulCardRes,                                //payload (error_code, reply or 0)
    ActivateSoulCard = eMsgCode.ActivateSoulCardRes,
    CommitActivtyNumericalValue = eMsgCode.ActivateNumericalValueSaveResPacket,
    WakeupSoulCard = eMsgCode.WakeSoulCardRes,
    ReceiveSoulShardBonus = eMsgCode.SoulCardShardRewardRes,
    RequestComboSkill = eMsgCode.ChangeSoulCardRequestRes,              //payload (errorCode, missing pack ids)
    EquipComboSkill = eMsgCode.ChangeSoulCardRes,                       //payload (errorCode)
    StoreProductListVersion = eMsgCode.StoreProductListVersionRes,      //payload (bool version changed)
    GetStoreProductList = eMsgCode.StoreProductListRes,
    UpdateGoods = eMsgCode.StoreProductListUpdate,
    PurchaseProduct = eMsgCode.PurchaseProductRes,                      //payload (errorCode, serialID)
    EnterStoreSerialNumber = eMsgCode.EnterStoreSerialNumberRes,
    GetMonthCardDeital = eMsgCode.GetMonthCardDeitalRes,
    GetMonthCardProduct = eMsgCode.GetMonthCardProductRes,
    GetMonthCardState = eMsgCode.GetMonthCardStateRes,

    // The draw reply (payload DrawSoulCardResPacket): no eMsgCode member stands for it.
    DrawSummonerCard = 20501,
}
