/*
 * Requests the top list while the isLoadingWuYingTopList flag on the data center blocks repeat
 * requests. The flag is set once the request is sent and reset after the reply reaches the
 * PacketResponseModule.
 */
using System;

internal class WuYingTopList : LogicCommandBase
{
    public WuYingTopList(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // While a request is marked in flight, Execute returns without registering a handler
            // or sending.
            if (dataCenter.isLoadingWuYingTopList == true)
            {
                return;
            }
            var lPacket = new WuYingTopListPacket();
            netManager.AddPacketHandler(PacketType.WuYingTopListResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
                dataCenter.isLoadingWuYingTopList = false;
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
            // The flag is set only after SendPacket returns. An exception from sending leaves it
            // false, so a later call is not blocked.
            dataCenter.isLoadingWuYingTopList = true;
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
