/// <summary>
/// WuYing (colosseum) data-ready messages the colosseum screens read from DataModule, under the
/// eMsgCode numbers GAME_LOGIC_MESSAGE sends them with.
/// </summary>
public enum GUIMessages
{
    WuYingRankingListDataReady = eMsgCode.WuYingRankingReady,       //GAME_LOGIC_MESSAGE.WUYING_RANKING_LIST
    WuYingPlayerDeitalDataReady = eMsgCode.WuYingPlayerDeitalRes,   //GAME_LOGIC_MESSAGE.WUYING_PLAYER_DEITAL: one player's detail is stored
}
