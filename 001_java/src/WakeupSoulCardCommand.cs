/*
 * Sends a soul card wake-up request and forwards the reply, with the request, to the
 * SoulResponseModule. The card pack ID and wake type come from iArgs, or from two SafeManager keys
 * when no arguments are passed.
 */
using System;

internal class WakeupSoulCardCommand : LogicCommandBase
{
    public WakeupSoulCardCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        int lCardPackID;
        byte wakeType;
        // With arguments, both slots are read, a boxed int and then a boxed byte, so a caller must
        // pass both. These casts sit outside the try, so a failure here reaches the caller instead
        // of the log.
        if (iArgs.Length > 0)
        {
            lCardPackID = (int)iArgs[0];
            wakeType = (byte)iArgs[1];
        }
        else
        {
            // Without arguments, both keys must be set beforehand. They are read and then removed,
            // so the stored values serve one call only.
            lCardPackID = (int)SafeManager.Instance.Get("SoulCardPackId", null);
            wakeType = (byte)SafeManager.Instance.Get("WakeUpType", null);
            SafeManager.Instance.Remove("SoulCardPackId");
            SafeManager.Instance.Remove("WakeUpType");
        }
        try
        {
            WakeupSoulCardPacket lPacket = new WakeupSoulCardPacket
            {
                cardPackID = lCardPackID,
                wakeUpType = wakeType
            };

            netManager.SendPacket(lPacket);
            netManager.AddPacketHandler(Packets.PacketType.WakeupSoulCardResPacket, (iPacket) =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(SoulResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
