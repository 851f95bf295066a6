/*
 * Requests the details of one player by ID and forwards the server's reply, with the request, to
 * the PacketResponseModule.
 */
using System;

internal class WuYingPlayerDeital : LogicCommandBase
{
    public WuYingPlayerDeital(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // playerID must be a boxed int in iArgs[0]. An empty array or another type throws
            // here, and the catch logs it, so no request goes out.
            WuYingPlayerDeitalPacket _Packet = new WuYingPlayerDeitalPacket { playerID = (int)iArgs[0] };
            netManager.AddPacketHandler(PacketType.WuYingPlayerDeitalResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, _Packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(_Packet);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
