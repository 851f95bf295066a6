/*
 * Requests the chapter limit list, which needs no arguments, and routes the server's reply with
 * the request packet to the PacketResponseModule, tagged with this class's name.
 */
using System;

public class ChapterLimitListRequestCommand : LogicCommandBase
{
    public ChapterLimitListRequestCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            ChapterLimitListRequestPacket lPacket = new ChapterLimitListRequestPacket();
            netManager.SendPacket(lPacket);
            netManager.AddPacketHandler(PacketType.ChapterLimitListRequestResPacket, (iPacket) =>
            {
                // The message name comes from GetType().Name, so receivers see
                // "ChapterLimitListRequestCommand". Renaming the class changes the message they
                // get, and iArgs is never read.
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
        }
        catch (Exception exception)
        {
            // This command logs through UnityEngine.Debug, unlike the others, which use
            // TeldatiaDebug.
            UnityEngine.Debug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
