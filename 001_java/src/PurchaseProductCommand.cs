/*
 * Reports a store purchase to the server by sending the product serial ID with transaction and
 * billing strings from the caller. The server's answer is forwarded, together with the request, to
 * the StoreResponseModule.
 */
using System;

internal class PurchaseProductCommand : LogicCommandBase
{
    public PurchaseProductCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // Expects (int, string, string) in that order. Null strings pass the casts, but a
            // wrong type or fewer than three arguments throws, and the catch only logs it, so
            // nothing is sent.
            PurchaseProductPacket _Packet = new PurchaseProductPacket
            {
                serialID = (int)iArgs[0],
                confirmTransactions = (string)iArgs[1],
                billingData = (string)iArgs[2]
            };
            netManager.SendPacket(_Packet);
            netManager.AddPacketHandler(PacketType.PurchaseProductResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(StoreResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, _Packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
