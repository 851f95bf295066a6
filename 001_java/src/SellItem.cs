/// <summary>
/// A command that builds a SellItemPacket from three argument arrays: item IDs, types and counts,
/// in that order. It sends the packet and then registers a handler for SellItemResPacket. The
/// handler forwards the sent packet and the reply to PacketResponseModule as a SellItem message.
/// Wrong argument types or counts throw inside the try block, and the error is logged.
/// </summary>
class SellItem : LogicCommandBase {

    public SellItem(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs) {
        try {
            SellItemPacket packet = new SellItemPacket();
            packet.packitem_id = (int[])iArgs[0];
            packet.type = (byte[])iArgs[1];
            packet.count = (short[])iArgs[2];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.SellItemResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), (int)ePacketResponseModuleMessage.SellItem, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
