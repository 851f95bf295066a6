/// <summary>
/// Uses a bag item. iArgs is (int item pack id, int partner pack id or -1 when no partner is the
/// target, int count); BagResponseModule applies what the item gave.
/// </summary>
class BagUseItemCommand : LogicCommandBase {

    public BagUseItemCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            UseItemPacket packet = new UseItemPacket();
            packet.pack_item_id = (int)iArgs[0];
            packet.pack_partner_id = (int)iArgs[1];
            packet.use_count = (int)iArgs[2];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.UseItemResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(BagResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
