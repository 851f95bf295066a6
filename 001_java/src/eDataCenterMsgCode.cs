/// <summary>
/// DataModule messages some screens read, each under the code its sender uses.
/// </summary>
public enum eDataCenterMsgCode
{
    DCMSG_Lineup_UpdateBattleArray = eMsgCode.ChangeLineupLocal,    //the lineup ("Lineup_BattleArray") changed on the client
    DCMSG_BGEquipList_UpdateItemList = eMsgCode.BagUseItemRes,      //the bag's items changed after a use
    FUMO_FUMO_ACTIVE = eMsgCode.FuMoOpen,                           //FuMoService: the FuMo active state or its countdown changed
}
