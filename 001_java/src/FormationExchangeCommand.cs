/// <summary>
/// Equips another formation. iArgs[0] is the formation's pack id (int).
/// </summary>
class FormationExchangeCommand : LogicCommandBase {

    /// <summary>
    /// Unboxes iArgs[0] below; a missing or non-int argument throws there, before SendPacket, so
    /// nothing is sent and the catch only logs it.
    /// </summary>
    public FormationExchangeCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            FormationEquipPacket packet = new FormationEquipPacket();
            packet.pack_id = (int)iArgs[0];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.FormationEquipResPacket, delegate(GamePacket iPacket) {
                // Hands the request and its reply to FormationResponseModule under this class's
                // name, always with status Success.
                TeldatiaModuleManager.Instance.SendMessage(typeof(FormationResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            // Errors are logged here, not rethrown.
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
