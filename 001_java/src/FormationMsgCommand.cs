/// <summary>
/// Execute ignores its arguments and sends MSG_FORMATION_CLOSE_SHOW_ADVISE to the module manager,
/// with this command's ToString as the sender.
/// </summary>
internal class FormationMsgCommand : GUICommandBase
{
    public FormationMsgCommand( IGUICommandRegisterModule iCommandRegisterModule )
        : base( iCommandRegisterModule )
    {
    }
    public override void Execute( params object[] iArgs )
    {
        TeldatiaModuleManager.Instance.SendMessage( ToString(), MsgCode.MSG_FORMATION_CLOSE_SHOW_ADVISE );
    }
}
