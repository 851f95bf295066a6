/// <summary>
/// Pings the game server to tell a lost connection on the player's side from one on the server's.
/// SafeManager "isSendPing" is true while the ping waits for its reply.
/// </summary>
class CheckPingCommand : LogicCommandBase {

    public CheckPingCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            CheckPingServerPacket packet = new CheckPingServerPacket();
            SafeManager.Instance.Set(Evnenia_Data_Setting.isSendPing, true);
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.CheckPingServerResPacket, delegate(GamePacket iPacket) {
                // The reply itself is the answer: the server is reachable.
                SafeManager.Instance.Set(Evnenia_Data_Setting.isSendPing, false);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
