/*
 * Asks the server for the special-store listing with an order type and an item ID from the caller.
 * The reply is handed on with the original request to the PacketResponseModule, and both packets
 * are written to the warning log.
 */
using System;

internal class CatTradeRefreshCommand : LogicCommandBase
{
    public CatTradeRefreshCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // The argument order is the reverse of the buy command: a byte first, then an int. A
            // plain int literal in slot 0 fails the unboxing and lands in the catch.
            var p = new RequestSpecialStorePacket
            {
                orderType = (byte)iArgs[0],
                useItemID = (int)iArgs[1]
            };
            TeldatiaDebug.LogWarning("RequestSpecialStorePacket" + TeldatiaDebug.ToString(p));
            netManager.AddPacketHandler(PacketType.RequestSpecialStoreResPacket, iPacket =>
            {
                TeldatiaDebug.LogWarning("RequestSpecialStoreResPacket" + TeldatiaDebug.ToString(iPacket));
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(),TeldatiaModuleManager.Equel, p, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(p);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format
                ("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
