/// <summary>
/// Asks for the achievements being followed and their progress; the request carries no fields.
/// </summary>
class AchievementFollowedListCommand : LogicCommandBase {

    public AchievementFollowedListCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            AchievementFollowedListPacket packet = new AchievementFollowedListPacket();
            netManager.SendPacket(packet);
            // The handler closes over packet, so the response module receives the request together
            // with the reply it answers; GetType().Name tells the module which command sent them.
            netManager.AddPacketHandler(PacketType.AchievementFollowedListResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(AchievementResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            // Any exception is logged here and not rethrown, so the caller gets no result and the
            // response module gets no message.
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
