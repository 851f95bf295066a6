/// <summary>
/// Sends a MailNumberOfUnreadPacket with no fields set, ignoring any arguments, after registering a
/// handler that passes the reply with the request to MailResponseModule as GetUnReadNumber;
/// exceptions from building, registering or sending are caught and logged through TeldatiaDebug.
/// </summary>
internal class MailNumberOfUnreadCommand : LogicCommandBase {
    public MailNumberOfUnreadCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            MailNumberOfUnreadPacket packet = new MailNumberOfUnreadPacket();
            netManager.AddPacketHandler(PacketType.MailNumberOfUnreadResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(MailResponseModule).ToString(), GetType().Name.ToString(), (int)eMailModuleMessage.GetUnReadNumber, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
