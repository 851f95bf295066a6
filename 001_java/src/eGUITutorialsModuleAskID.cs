/// <summary>
/// Requests the screens send to GUITutorialsModule, under the codes it handles.
/// </summary>
public enum eGUITutorialsModuleAskID
{
    ShowGuideNow = eMsgCode.CallTutorials,              //payload (sbyte[] function ids[, Action after the first chat[, Action at the end]])
    NeedCurrentGuideData = eMsgCode.ContinueTutorials,  //play the current guide step's animation
}
