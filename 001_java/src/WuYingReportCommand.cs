/*
 * Fetches WuYing report data. The reply handler is registered once, in the constructor, and each
 * Execute only sends a new report request.
 */
using System;

internal class WuYingReportCommand : LogicCommandBase
{
    public WuYingReportCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {
        // This handler is registered under AdditionalCommonReceiveEvent rather than the persistent
        // event the other commands use. It forwards null as the request packet because no request
        // object is in scope here.
        netManager.AddPacketHandler(PacketType.WuYingReportResPacket, (iPacket) =>
        {
            TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(), GetType().Name.ToString(), TeldatiaModuleManager.Equel, null, iPacket);
        }, TeldatiaNetworkUtility.AdditionalCommonReceiveEvent);
    }
    public override void Execute(params object[] iArgs)
    {
        try
        {
            var p = new WuYingReportPacket();
            netManager.SendPacket(p);
        }
        catch (Exception exception)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), exception));
        }
    }
}
