/*
 * Starts a training trip in four steps. It shows a loading dialog with a random tip and takes its
 * arguments from SafeManager when a stored set exists. It then sends the training type and partner
 * ID and forwards the reply to the TrainingTripResponseModule.
 */
using System;

internal class TrainingTrip_TrainingCommand : LogicCommandBase
{
    public TrainingTrip_TrainingCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            var tipsData = dataCenter.npcService.RandomNpcChatWithCondirion(eNPC.TipsText, 0);
            // A null tip leaves the loading dialog with empty text rather than failing.
            var content = tipsData == null ? string.Empty : tipsData.context;
            dataCenter.GetDialogController().ShowLoading(content);

            // Stored parameters replace iArgs, and the key is then removed, so they are used only
            // once. For example, a stored { (byte)2, 105 } sends trainingType 2 and packPartnerID
            // 105, whatever the caller passed.
            var param = (object[])SafeManager.Instance.Get("DoTrainingTrip_CommandParamseKey", null);
            if (param != null)
            {
                iArgs = param;
                SafeManager.Instance.Remove("DoTrainingTrip_CommandParamseKey");
            }
            TrainingTripPacket packet = new TrainingTripPacket
            {
                trainingType = (byte)iArgs[0],
                packPartnerID = (int)iArgs[1],
            };

            netManager.AddPacketHandler(PacketType.TrainingTripResPacket, iPacket =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(TrainingTripResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, packet, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(packet);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format
                ("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
