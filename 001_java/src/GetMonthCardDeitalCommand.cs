/*
 * Requests month card details with an argument-free packet and forwards the reply plus the request
 * to the StoreResponseModule, keyed by this class's name.
 */
using System;

internal class GetMonthCardDeitalCommand : LogicCommandBase
{
    public GetMonthCardDeitalCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            GetMonthCardDeitalPacket _Packet = new GetMonthCardDeitalPacket();
            // iArgs is ignored, so callers may pass anything. Each run builds a new request packet
            // and registers a handler for GetMonthCardDeitalResPacket before sending.
            netManager.AddPacketHandler(PacketType.GetMonthCardDeitalResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(StoreResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, _Packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(_Packet);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
