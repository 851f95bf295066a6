/// <summary>
/// Re-rolls the evolve success rate of one equip. iArgs[0] is the equip's pack id (int).
/// </summary>
class EvoRepercent : LogicCommandBase {

    public EvoRepercent(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) { }

    override public void Execute(params object[] iArgs) {
        try {
            EvoRepercentPacket packet = new EvoRepercentPacket();
            // As in the other equip commands, the argument must be a boxed int or the request is
            // never sent.
            packet.equip_pack_id = (int)iArgs[0];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.EvoRepercentResPacket, delegate(GamePacket iPacket) {
                // The packet captured here lets PacketResponseModule match the re-roll reply to
                // the equip it asked about, under the EvoRepercent code.
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), (int)ePacketResponseModuleMessage.EvoRepercent, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            // The error is only logged, so a failed re-roll request leaves the screen waiting with
            // no reply message.
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
