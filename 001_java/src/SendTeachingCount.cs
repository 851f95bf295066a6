/*
 * Sends module message 100 with no target name and no arguments.
 */
using UnityEngine;

public class SendTeachingCount : ICommand {
    public SendTeachingCount() {}
    public void Execute(params object[] iArgs) {
        TeldatiaModuleManager.Instance.SendMessage(string.Empty, 100, new object[]{});
    }
}
