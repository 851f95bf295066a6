/*
 * Sends a timed action point request that carries a one-byte state from the caller, and forwards
 * the server's reply, with the request, to the PacketResponseModule.
 */
using System;

internal class TimingGetActionPointCommand : LogicCommandBase
{
    public TimingGetActionPointCommand(ILogicCommandRegisterModule iLogicCommandRegisterModule) : base(iLogicCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // state must be passed as a byte, such as (byte)1. A plain 1 is a boxed int and fails
            // the unboxing, which the catch logs without sending anything.
            TimingGetActionPointPacket packet = new TimingGetActionPointPacket
            {
                state = (byte)iArgs[0]
            };

            netManager.AddPacketHandler(PacketType.TimingGetActionPointResPacket, iPacket =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(packet);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
