/// <summary>
/// WuYing (colosseum) and FuYing messages the colosseum screens read from DataModule, under the
/// eMsgCode numbers their senders use (GAME_LOGIC_MESSAGE, WuYingService, FuYingService).
/// </summary>
public enum GameMessages
{
    WuYingChallengeAmount = eMsgCode.WuYingChallengeState,              //the WuYing state packet came (challenge amount, times, costs)
    WuYingActive = eMsgCode.WuYingOpen,                                 //WuYingService: the arena opened or closed (83)
    WuYingSetTip = eMsgCode.WuYingReportTip,                            //WuYingService: a new report came (84)
    FuYingSetTip = eMsgCode.UpdateFuYingBattleList,                     //FuYingService: the tournament started or ended (EM_DATAMODULE.MESSAGE_UPDATE_BATTLE_LIST)
    WuYingAllRankingInDataCenterIndataCenter = eMsgCode.WuYingTopReady, //the top list is stored in allWuYingRankingStruct (WuYingTopList)
    WuYingFunctionCheckNewReworad = eMsgCode.WuYingRankingReady,        //the ranking list is stored in allWuYingRankingStruct too
}
