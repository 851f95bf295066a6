/// <summary>
/// Tells the server of a battle action that may count toward an achievement. iArgs[0] is the
/// eAchievementAction; the server sends no reply to this packet.
/// </summary>
class AchievementAboutBattleCommand : LogicCommandBase {

    public AchievementAboutBattleCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            AchievementAboutBattlePacket packet = new AchievementAboutBattlePacket();
            packet.actionID = (int)(eAchievementAction)iArgs[0];
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
