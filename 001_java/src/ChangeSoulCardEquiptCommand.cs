/// <summary>
/// Sends a ChangeSoulCardPacket with packPartnerID and comboID as boxed ints from the first two
/// arguments, registering the handler before the send so the reply goes with the request to
/// SoulResponseModule under ChangeSoulCatchEquipt; a wrong argument type throws before either step
/// and is logged.
/// </summary>
class ChangeSoulCardEquiptCommand : LogicCommandBase {
    public ChangeSoulCardEquiptCommand(ILogicCommandRegisterModule iLogicCommandRegisterModule) : base(iLogicCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            ChangeSoulCardPacket packet = new ChangeSoulCardPacket();
            packet.packPartnerID = (int)iArgs[0];
            packet.comboID = (int)iArgs[1];
            netManager.AddPacketHandler(PacketType.ChangeSoulCardResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), (int)eSoulResponseModuleMessage.ChangeSoulCatchEquipt, packet, iPacket);
            });
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
