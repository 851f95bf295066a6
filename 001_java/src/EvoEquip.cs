/// <summary>
/// Evolves (god-makes) one equip. iArgs[0] is the equip's pack id (int).
/// </summary>
class EvoEquip : LogicCommandBase {

    public EvoEquip(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs) {
        try {
            EvoEquipPacket packet = new EvoEquipPacket();
            // The argument must be a boxed int; a wrong type throws before SendPacket, so the
            // server never sees the request.
            packet.equip_pack_id = (int)iArgs[0];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.EvoEquipResPacket, delegate(GamePacket iPacket) {
                // PacketResponseModule gets the request and reply under the EvoEquip code, which
                // sets it apart from the enchant and re-roll replies.
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), (int)ePacketResponseModuleMessage.EvoEquip, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
