/// <summary>
/// Handles the response to a player-icon change. OnMessageHandle routes ChangePlayerIconResPacket
/// to ChangePlayerIcon, which applies the icon ID from the sent packet only when the server's error
/// code is 0. It then notifies DataModule with that code.
/// </summary>
public class GlobalResponseMoudle : ResponseBaseModule
{
    public GlobalResponseMoudle()
        : base()
    {

    }

    private void ChangePlayerIcon(GamePacket iSendPacket, GamePacket iResPacket)
    {
        ChangePlayerIconPacket iconPacketSend = iSendPacket as ChangePlayerIconPacket;
        ChangePlayerIconResPacket iconPacketRes = iResPacket as ChangePlayerIconResPacket;

        if (iconPacketRes.error_code == 0)
        {
            dataCenter.playerIcon = iconPacketSend.playerIconID;
        }

        ModuleMessage(typeof(DataModule), (int)eMsgTable.eChangePlayerIconIndex, iconPacketRes.error_code);
    }

    protected override void OnMessageHandle(PacketType iPacketType, GamePacket iSendPacket, GamePacket iResPacket)
    {
        // Any other packet type is ignored.
        switch (iPacketType)
        {
            case PacketType.ChangePlayerIconResPacket:
                ChangePlayerIcon(iSendPacket, iResPacket);
                break;
        }
    }

}
