/*
 * Takes revenge on one player and listens for two replies, both forwarded to the
 * PacketResponseModule. The state packet updates the challenge timers and costs in the data center
 * and deducts coin. The second reply is PvP data.
 */
using System;

internal class WuYingRevenge : LogicCommandBase
{
    public WuYingRevenge(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            // Expects the target player's ID as a boxed int and then useCoin as a byte. Giving
            // either one another type fails the casts, and the catch only logs it.
            var lPacket = new WuYingRevengePacket
            {
                targetPlayerID = (int)iArgs[0],
                useCoin = (byte)iArgs[1]
            };
            // The challenge and reset commands also handle WuYingStatePacket. This handler updates
            // the next time and both costs but leaves challengeAmount unchanged.
            netManager.AddPacketHandler(PacketType.WuYingStatePacket, iPacket =>
            {
                var lPacketWuYing = iPacket as WuYingStatePacket;
                dataCenter.wuYingNextChallngeTime = lPacketWuYing.nextChallngeTime;
                dataCenter.wuYingAddedChallngeCost = lPacketWuYing.addedChallngeCost;
                dataCenter.wuYingCoolDownCost = lPacketWuYing.coolDownCost;
                // The reported cost is subtracted by negating it, so a costeCoin of 20 calls
                // AddECoin(-20, false).
                dataCenter.AddECoin(-lPacketWuYing.costeCoin, false);
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), iPacket.GetType().ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.AddPacketHandler(PacketType.WuYingPvPDataPacket, iPacket =>
            {
                // The PvP reply is named after this class, "WuYingRevenge", which tells it apart
                // from the PvP data sent for a challenge.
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
