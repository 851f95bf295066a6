/*
 * Requests the month card product for one serial ID and passes the server's reply, with the
 * request, to the StoreResponseModule.
 */
using System;

internal class GetMonthCardProductCommand : LogicCommandBase
{
    public GetMonthCardProductCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // serialID comes from iArgs[0] and must be a boxed int. An empty iArgs throws
            // IndexOutOfRangeException, which the catch below logs instead of sending.
            GetMonthCardProductPacket _Packet = new GetMonthCardProductPacket
            {
                serialID = (int)iArgs[0]
            };
            netManager.AddPacketHandler(PacketType.GetMonthCardProductResPacket, (iPacket) =>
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
