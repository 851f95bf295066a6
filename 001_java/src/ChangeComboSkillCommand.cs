/// <summary>
/// Fills a ChangeComboSkillPacket with partnerPackID and comboSkillID, unboxed as ints from the
/// first two arguments, and sends it; the matching reply goes with the request packet to
/// SoulResponseModule under ChangeComboSkill, and an argument of the wrong type throws before
/// sending and is only logged.
/// </summary>
class ChangeComboSkillCommand : LogicCommandBase {

    public ChangeComboSkillCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            ChangeComboSkillPacket packet = new ChangeComboSkillPacket();
            packet.partnerPackID = (int)iArgs[0];
            packet.comboSkillID = (int)iArgs[1];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.ChangeComboSkillResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), (int)eSoulResponseModuleMessage.ChangeComboSkill, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
