/*
 * Challenges the player at a target ranking and listens for two replies, both forwarded to the
 * PacketResponseModule. The state packet updates the challenge timers and costs in the data center
 * and deducts coin. The second reply is PvP data.
 */
using System;

internal class WuYingChallenge : LogicCommandBase
{
    public WuYingChallenge(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // Expects an int target ranking and then a byte useCoin, such as (5, (byte)1). Any
            // other types fail the casts and are only logged.
            var lPacket = new WuYingChallengePacket
            {
                targetRanking = (int)iArgs[0],
                useCoin = (byte)iArgs[1]
            };
            netManager.AddPacketHandler(PacketType.WuYingStatePacket, iPacket =>
            {
                var lPacketWuYing = iPacket as WuYingStatePacket;
                dataCenter.wuYingNextChallngeTime = lPacketWuYing.nextChallngeTime;
                dataCenter.wuYingAddedChallngeCost = lPacketWuYing.addedChallngeCost;
                dataCenter.wuYingCoolDownCost = lPacketWuYing.coolDownCost;
                // The coin cost is deducted by adding its negative, so a costeCoin of 30 calls
                // AddECoin(-30, false).
                dataCenter.AddECoin(-lPacketWuYing.costeCoin, false);
                // The state reply's message name is the packet's full type name, while the PvP
                // reply below uses this class's name, so the two reach receivers under different
                // names.
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), iPacket.GetType().ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.AddPacketHandler(PacketType.WuYingPvPDataPacket, iPacket =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
