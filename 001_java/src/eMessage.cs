/// <summary>
/// Messages the story book list sends and reads, under the codes their receivers and senders use.
/// </summary>
public enum eMessage
{
    /// <summary>
    /// Values mirror the senders' codes: changing a code in eMsgCode moves the member with it.
    /// </summary>
    MSG_PLAY_SOUCRE_UNLOCK_FUNCTION_BY_IN = eMsgCode.TeachingTips,      //show a function's unlock (payload: byte eSubFunction, bool on), as SendUnlockGuide sends it
    MSG_ACHIEVE_INITIAL = eMsgCode.AchievementListRes,                  //the achievements came
    MSG_STORY_NPC_TEXT_CHANGE = eMsgCode.TianMingSetNPCContent,         //the helper was tapped (UI_Story_SetNPCContent)
    MSG_CLEAR_LOADING_VIEW_AND_BACK_TOUCH = eMsgCode.FuMoFriendListFinish, //the FuMo friend list came (FuMoResponseModule)
    GET_TEATCHING_RETURN = eMsgCode.TeachingCount,                      //an unlock dialog was confirmed (SendTeachingCount)
    MSG_STORY_HUN_YAN_BACK = eMsgCode.StoryHunYanBack,                  //leave the story book with the stored back command
    GET_STORT_PROGRESS = eMsgCode.TianMingProgressChapterReady,         //the chapter progress came (GAME_LOGIC_MESSAGE.GET_TIANMING_CHAPTER_PROGRESS)
    /// <summary>
    /// This value comes from GUITutorialsMessage, not eMsgCode: if its number equals another
    /// member's, a switch can't list both.
    /// </summary>
    MSG_TUTORIAL_MODAL_GUIDE = GUITutorialsMessage.Start,               //GUITutorialsModule: start the unlock tutorials (payload: sbyte[], Action)
}
