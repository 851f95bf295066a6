/// <summary>
/// Sends the first argument, unboxed as an int, as bannerVersion in a
/// CheckHomePageBannerVersionPacket, then registers a handler that passes the request and its reply
/// to PacketResponseModule as CheckHomePageBanner; any exception while building, sending or
/// registering, such as a wrong argument type, is caught and logged through TeldatiaDebug.
/// </summary>
internal class CheckHomePageBannerVersionCommand : LogicCommandBase
{
    public CheckHomePageBannerVersionCommand(ILogicCommandRegisterModule iCommandRegisterModule) : base(iCommandRegisterModule)
    {

    }
    override public void Execute(params object[] iArgs)
    {
        try
        {
            //傳送封包
            CheckHomePageBannerVersionPacket p = new CheckHomePageBannerVersionPacket();
            p.bannerVersion = (int)iArgs[0];
            netManager.SendPacket(p);
            netManager.AddPacketHandler(PacketType.CheckHomePageBannerVersionResPacket, delegate(GamePacket iPacket)
            {
                TeldatiaModuleManager.Instance.SendMessage(typeof(PacketResponseModule).ToString(),GetType().Name.ToString(),(int)ePacketResponseModuleMessage.CheckHomePageBanner, p, iPacket);
            });//接收封包並交由 PacketResponseModule 處理
        }
        catch (System.Exception e)
        {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
