/*
 * Sends a GetStoryState request and forwards the TianMingInitPacket reply, with the request, to
 * the PacketResponseModule.
 */
using System;

public class TianMingLvUpDateCommand : LogicCommandBase
{
    public TianMingLvUpDateCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            GetStoryState lPacket = new GetStoryState();
            netManager.AddPacketHandler(Packets.PacketType.TianMingInitPacket, (iPacket) =>
            {
                // Unlike most commands here, the message name is the reply's full type name from
                // iPacket.GetType().ToString(), not this class's name. Receivers therefore match
                // on the packet type.
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), iPacket.GetType().ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
