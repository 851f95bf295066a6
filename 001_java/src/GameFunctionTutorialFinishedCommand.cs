/// <summary>
/// Sends the first argument, unboxed as an int, as functionID in a GameFunctionResPacket and
/// registers no reply handler, so nothing is routed back; a wrong argument type is only logged.
/// </summary>
class GameFunctionTutorialFinishedCommand : LogicCommandBase {

    public GameFunctionTutorialFinishedCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        try {
            GameFunctionResPacket packet = new GameFunctionResPacket();
            packet.functionID = (int)iArgs[0];
            netManager.SendPacket(packet);
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
