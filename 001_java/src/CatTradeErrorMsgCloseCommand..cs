/// <summary>
/// Execute ignores its arguments and only sends MSG_CODE_CLOSE_CAT_TRADE_ERROR_MSG to the module
/// manager, naming itself as sender through ToString.
/// </summary>
internal class CatTradeErrorMsgCloseCommand : GUICommandBase
{
public CatTradeErrorMsgCloseCommand( IGUICommandRegisterModule iCommandRegisterModule )
:
base ( iCommandRegisterModule )
{
}
public override void Execute( params object[] iArgs )
{
TeldatiaModuleManager.Instance.SendMessage( ToString() , MsgCode.MSG_CODE_CLOSE_CAT_TRADE_ERROR_MSG );
}
}
