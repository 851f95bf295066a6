/*
 * Sends a PartnerGiftPacket made from the partner pack ID, the type and the gift index, and routes
 * the reply with the request to RoleResponseModule as PartnerGift. Type 1 is refused first when
 * that partner's level exceeds dataCenter.maxPartnerLevel. In that case it shows a dialog, calls
 * SetTouchStatus(true), closes the loading indicator and returns without sending.
 */
using UnityEngine;

class PartnerGiftCommand : LogicCommandBase {

    public PartnerGiftCommand(ILogicCommandRegisterModule iCommandRegisterModule)
        : base(iCommandRegisterModule) {
    }

    override public void Execute(params object[] iArgs) {
        // This runs outside the try, so a bad cast here throws to the caller, and for any type
        // other than 1 the && short-circuits so GetPartner is never called. For example, level 31
        // against a max of 30 shows the dialog, while level 30 passes.
        if ((byte)iArgs[1] == 1 && dataCenter.GetPartner((int)iArgs[0]).lv > dataCenter.maxPartnerLevel)
        {
            dataCenter.GetDialogController().ShowDialog(dataCenter.GetGameText(eGameText.MSG_C_PLAYER_LEVEL_NOT_ENOUGH),
                                                        dataCenter.GetGameText(eGameText.MSG_C_PARTHER_LEVEL_NOT_ENOUGH),
                                                        dataCenter.GetGameText(eGameText.CONFIRM),
                                                        string.Empty,
                                                        string.Empty);

            TeldatiaGUIManager.Instance.SetTouchStatus(true);
            dataCenter.GetDialogController().CloseLoading();
            return;
        }

        try {
            PartnerGiftPacket packet = new PartnerGiftPacket(); // 宣告送出封包
            packet.pack_partner_id = (int)iArgs[0];
            packet.type = (byte)iArgs[1];
            packet.gift_index = (byte)iArgs[2];
            netManager.SendPacket(packet);
            netManager.AddPacketHandler(PacketType.PartnerGiftResPacket, delegate(GamePacket iPacket) {
                TeldatiaModuleManager.Instance.SendMessage(typeof(RoleResponseModule).ToString(), GetType().Name.ToString(), (int)eRoleResponseModuleMessage.PartnerGift, packet, iPacket);
            });
        }
        catch (System.Exception e) {
            TeldatiaDebug.LogError(string.Format("Command Error. command class is {0}, the exception {1}", GetType(), e));
        }
    }
}
