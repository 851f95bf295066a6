/// <summary>
/// WuYing (colosseum) messages the training-trip pop-up reads from DataModule, under the eMsgCode
/// numbers their senders use (GAME_LOGIC_MESSAGE).
/// </summary>
public enum MessageCode
{
    MSG_C_SERVER_WUYING_DATA = eMsgCode.WuYingPlayerDeitalRes,                  //one player's detail is stored
    MSG_C_SERVER_WUYING_BUTTLE_DATA = eMsgCode.WuYingRankingReady,              //the ranking list is stored
    MSG_C_SEVER_WUYING_CHALLENGE_SUCCEED = eMsgCode.WuYingUpdateRankingList,    //the challenge was accepted and the ranking reloaded
    MSG_C_ERROR_CODE = eMsgCode.WuYingChallengeRes,                             //the challenge was refused (payload: int code -1..-5)
    MSG_C_SERVER_WUYING_CHALLENGE_FIRST_SUCCEED = eMsgCode.WuYingChallengeState, //the WuYing state came (challenge amount)
    MSG_C_PLAYER_INFORMATION_UPDATE = eMsgCode.UpdatePlayerInfo,                //the player's values changed
}
