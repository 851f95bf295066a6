/// <summary>
/// Sends a MailFriendResultPacket whose result is the first argument as a boxed byte and whose
/// mailSerialID is the second as a boxed int, so swapping them makes the unbox throw; the handler,
/// set before sending, passes the reply and request to MailResponseModule as GetFriendResult.
/// </summary>
internal class MailFriendResultCommand : LogicCommandBase {
    public MailFriendResultCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            MailFriendResultPacket packet = new MailFriendResultPacket();
            packet.result = (byte)iArgs[0];
            packet.mailSerialID = (int)iArgs[1];
            netManager.AddPacketHandler(PacketType.MailFriendResultResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(MailResponseModule).ToString(), GetType().Name.ToString(), (int)eMailModuleMessage.GetFriendResult, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
