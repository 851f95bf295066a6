/// <summary>
/// Saves the battle lineup. iArgs[0] is an int[] of partner pack ids, one per slot in slot order, -1 for
/// an empty slot; RoleResponseModule stores it once the server accepts.
/// </summary>
class ChangeLineupCommand : LogicCommandBase {

    public ChangeLineupCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            ChangeLineupPacket packet = new ChangeLineupPacket();
            packet.position = (int[])iArgs[0];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.ChangeLineupResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(RoleResponseModule).ToString(), GetType().Name.ToString(), (int)eRoleResponseModuleMessage.ChangeLineup, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
