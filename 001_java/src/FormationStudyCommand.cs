/// <summary>
/// Studies (trains) formations once; the request carries no fields and FormationResponseModule applies
/// the experience and items of the reply.
/// </summary>
class FormationStudyCommand : LogicCommandBase {

    public FormationStudyCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            FormationStudyPacket packet = new FormationStudyPacket();
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.FormationStudyResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(FormationResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
