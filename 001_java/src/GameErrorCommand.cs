/// <summary>
/// Sends a client-side error report to the server with the failing context, the current view state,
/// and the server, player and time where known.
/// </summary>
public class GameErrorCommand : LogicCommandBase {
    public GameErrorCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }
    /// <summary>
    /// Entry point for callers that hold no command reference; it routes through the command system
    /// by type name. Before the GUI module sets the command system (before login) the report is dropped.
    /// </summary>
    public static void Send(string text) {
        ICommandSystem cs = TeldatiaGUIManager.Instance.GetCommandSys();
        if (cs != null) cs.Execute(typeof(GameErrorCommand).ToString(), text);
    }

    override public void Execute(params object[] iArgs) {
        try {
            GameErrorPacket errorPacket = new GameErrorPacket();
            // iArgs[0] must be a string, or the cast throws and the report is only logged locally.
            errorPacket.errorContext = (string)iArgs[0];
            errorPacket.errorUIText = TeldatiaGUIManager.Instance.GetViewStorge();
            BeforeGameManager bg = BeforeGameManager.instance;

            // No server has been chosen yet before login, so serverId stays unset in that case.
            if (bg.GetNowChoiceServer() != null) {
                errorPacket.serverId = bg.GetNowChoiceServer().server_id.ToString();
            }

            // playerId and date are filled only once a data center exists.
            if (dataCenter != null) {
                errorPacket.playerId = dataCenter.playerID.ToString();
                errorPacket.date = dataCenter.Now.ToString();
            }                    

            netManager.SendPacket(errorPacket);
        }
        catch (System.Exception e) {
            // Logged locally only: TeldatiaDebug.LogError would report through this command again.
            UnityEngine.Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
