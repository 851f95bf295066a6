/*
 * Asks the server for the month card state. No arguments are read, and the reply is forwarded
 * together with the request packet to the StoreResponseModule.
 */
using System;

internal class GetMonthCardStateCommand : LogicCommandBase
{
    public GetMonthCardStateCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            GetMonthCardStatePacket _Packet = new GetMonthCardStatePacket();
            netManager.AddPacketHandler(PacketType.GetMonthCardStateResPacket, (iPacket) =>
            {
                // The message name is "GetMonthCardStateCommand", taken from GetType().Name. It
                // sets this reply apart from those of the other month card commands that send to
                // the same module.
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
