/// <summary>
/// Sends a ChangeSoulCardRequestPacket built from three arguments, packPartnerID and comboID as
/// boxed ints and then isChange as a boxed byte, so a plain int for the third throws and is logged;
/// the handler is set before sending and passes the reply with the request to SoulResponseModule as
/// ChangeSoulCardRequest.
/// </summary>
class ChangeSoulCardRequestCommand : LogicCommandBase {

    public ChangeSoulCardRequestCommand(ILogicCommandRegisterModule iLogicCommandRegisterModule) : base(iLogicCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            ChangeSoulCardRequestPacket packet = new ChangeSoulCardRequestPacket();
            packet.packPartnerID = (int)iArgs[0];
            packet.comboID = (int)iArgs[1];
            packet.isChange = (byte)iArgs[2];
            netManager.AddPacketHandler(PacketType.ChangeSoulCardRequestResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), (int)eSoulResponseModuleMessage.ChangeSoulCardRequest, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
