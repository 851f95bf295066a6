/// <summary>
/// Claims an achievement's reward. iArgs[0] is the achievement ID (int).
/// </summary>
class AchievementRewardCommand : LogicCommandBase {

    public AchievementRewardCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            AchievementRewardPacket packet = new AchievementRewardPacket();
            // iArgs[0] must be a boxed int; unboxing a boxed long or short throws
            // InvalidCastException, the catch logs it, and no packet is sent.
            packet.AchievementID = (int)iArgs[0];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.AchievementRewardResPacket, delegate(GamePacket iPacket) {
                // The reply goes on with Success as its code whatever the server answered;
                // AchievementResponseModule reads the outcome from iPacket.
                TeldatiaModuleManager.Instance.SendMessage(typeof(AchievementResponseModule).ToString(), GetType().Name.ToString(), (int)CommandResponseState.Success, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
