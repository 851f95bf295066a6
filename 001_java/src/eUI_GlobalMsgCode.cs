/// <summary>
/// The global UI messages the FuYing title bar sends; each is the QCommand code the player info bar
/// and the global buttons handle.
/// </summary>
public enum eUI_GlobalMsgCode
{
    OpenPlayerInfo = QCommand.APopInfo_Enable,  //show or hide the player info bar: (bool)
}

/// <summary>See eUI_GlobalMsgCode.</summary>
public enum eUI_GlobalMsgCode_Global
{
    MSGCODE_GLOBAL_BUTTON = QCommand.AMainAcion_Enable,   //show or hide the bottom main buttons: (bool)
}
