/// <summary>
/// Puts on, swaps or takes off a partner's equip or soul card. iArgs is (int partner pack id,
/// byte type: 0 equip, 1 soul card, byte slot, int pack id now in the slot or 0, int pack id to
/// put in or -1 to take off).
/// </summary>
class ChangeEquip : LogicCommandBase {

    public ChangeEquip(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs) {
        try {
            ChangeEquipPacket packet = new ChangeEquipPacket();
            packet.packpartner_id = (int)iArgs[0];
            packet.type = (byte)iArgs[1];
            packet.part = (byte)iArgs[2];
            packet.original_packid = (int)iArgs[3];
            packet.target_packid = (int)iArgs[4];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.ChangeEquipResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), (int)ePacketResponseModuleMessage.ChangeEquip, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
