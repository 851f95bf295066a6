/// <summary>
/// Reports a story (PVE) battle result. iArgs is (int battle ID, byte 0 win / 1 lose); BattleResponseModule
/// stores the reply for the result screen.
/// </summary>
class PVEStoryResultCommand : LogicCommandBase {

    public PVEStoryResultCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            StoryResultRequestPacket packet = new StoryResultRequestPacket();
            packet.battleID = (int)iArgs[0];
            packet.winlose = (byte)iArgs[1];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.StoryResultRequestResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(BattleResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
