/*
 * Listens for marquee packets for the whole session. Passing count -1 keeps the handler stationed.
 * Each non-null text list is stored in dataCenter, and then DataModule is notified.
 */
using Data.LogicDataStorage;

public class MonitorModule : LogicBaseModule
{
    private void Start()
    {
        INetworkModule mNetworkModule = TeldatiaModuleManager.Instance.FindModule("NetworkModule") as INetworkModule;
        mNetworkModule.AddPacketHandler(PacketType.MarqueesInfoPacket, OnMarqueesInfo, -1);
    }

    private void OnMarqueesInfo(GamePacket iPacket)
    {
        //跑馬燈文字
        MarqueesInfoPacket mPacket = iPacket as MarqueesInfoPacket;
        if (mPacket.texts == null) return;
        dataCenter.marqueesTexts = mPacket.texts;
        ModuleMessage(typeof(DataModule), (int)eMsgCode.UpdateMarqueesForHomePage);
    }
}
