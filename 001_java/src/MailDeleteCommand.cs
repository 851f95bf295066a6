/// <summary>
/// Sends a MailDeletePacket for the mail serial ID given as a boxed int in the first argument; the
/// handler, set before sending, passes the reply with the request to MailResponseModule as
/// DeleteParcel, and a bad argument is logged with nothing sent.
/// </summary>
internal class MailDeleteCommand : LogicCommandBase {
    public MailDeleteCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            MailDeletePacket packet = new MailDeletePacket();
            packet.mailSerialID = (int)iArgs[0];
            netManager.AddPacketHandler(PacketType.MailDeleteResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(MailResponseModule).ToString(), GetType().Name.ToString(), (int)eMailModuleMessage.DeleteParcel, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
