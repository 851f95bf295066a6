/*
 * Requests the current training trip state with an argument-free packet and routes the reply, with
 * the request, to the TrainingTripResponseModule.
 */
using System;

internal class TrainingTripRequestCommand : LogicCommandBase
{
    public TrainingTripRequestCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            var lPacket = new RequestTrainingTripStatePacket();

            // iArgs is not read. Each call creates its own request packet, and the handler closure
            // captures that packet and passes it on as the request.
            netManager.AddPacketHandler(PacketType.RequestTrainingTripStateResPacket, iPacket =>
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(TrainingTripResponseModule).ToString(), GetType().Name.ToString(),TeldatiaModuleManager.Equel, lPacket, iPacket);
            }, TeldatiaNetworkUtility.PersistentReceiveEvent);
            netManager.SendPacket(lPacket);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format
                ("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
