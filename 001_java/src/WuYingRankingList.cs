/*
 * Requests the ranking list while a loading flag on the data center blocks repeat requests. The
 * flag is set after sending and cleared once the reply has been forwarded to the
 * PacketResponseModule.
 */
using System;

internal class WuYingRankingList : LogicCommandBase
{
    public WuYingRankingList(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // While the flag is true, a call returns at once without registering a handler or
            // sending.
            if (dataCenter.isLoadingWuYingRankingList == true)
            {
                return;
            }
            var lPacket = new WuYingRankingListPacket();
            netManager.AddPacketHandler(PacketType.WuYingRankingListResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
                dataCenter.isLoadingWuYingRankingList = false;
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
            // The flag is set only after SendPacket returns. A send that throws leaves it false,
            // so a later call can try again.
            dataCenter.isLoadingWuYingRankingList = true;
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
